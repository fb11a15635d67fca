/*
 * Holds one receipt protocol for an NF-e: status, reason, receipt time, access key, protocol,
 * message and a corrected access key. All seven are get-only and fixed by the constructor.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno
{
    public class ProtocoloRecebimentoNFeFacade : IProtocoloRecebimentoNFeFacade
    {
        /// <summary>
        /// The parameters chaveAcesso, protocolo, mensagemSefaz and chaveAcessoCorreta are
        /// consecutive strings. A call that swaps two of them compiles and silently stores each
        /// value in the other property.
        /// </summary>
        public ProtocoloRecebimentoNFeFacade(int codigoStatus, string motivo, DateTime dataHoraRecibo,
                                      string chaveAcesso, string protocolo, string mensagemSefaz, string chaveAcessoCorreta)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            DataHoraRecibo = dataHoraRecibo;
            ChaveAcesso = chaveAcesso;
            Protocolo = protocolo;
            MensagemSefaz = mensagemSefaz;
            ChaveAcessoCorreta = chaveAcessoCorreta;
        }

        public int CodigoStatus { get; }

        public string Motivo { get; }

        public DateTime DataHoraRecibo { get; }

        public string ChaveAcesso { get; }

        public string Protocolo { get; }

        public string MensagemSefaz { get; }

        public string ChaveAcessoCorreta { get; }
    }
}
