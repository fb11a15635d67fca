/*
 * Holds one NF-e receipt protocol: status code, reason, receipt time, access key, protocol number
 * and SEFAZ message, all set once in the constructor and exposed through getter-only properties.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class ProtocoloRecebimentoNFeFacade : IProtocoloRecebimentoNFeFacade
    {
        /// <summary>
        /// No argument is checked, so nulls and any status code pass through as given.
        /// </summary>
        public ProtocoloRecebimentoNFeFacade(int codigoStatus, string motivo, DateTime dataHoraRecibo, string chaveAcesso, string protocolo, string mensagemSefaz)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            DataHoraRecibo = dataHoraRecibo;
            ChaveAcesso = chaveAcesso;
            Protocolo = protocolo;
            MensagemSefaz = mensagemSefaz;
        }

        public int CodigoStatus { get; }

        public string Motivo { get; }

        public DateTime DataHoraRecibo { get; }

        public string ChaveAcesso { get; }

        public string Protocolo { get; }

        public string MensagemSefaz { get; }
    }
}
