/*
 * Holds the status code, reason text, protocol and receipt time of a reply, set once in the
 * constructor. The get-only properties can't be changed afterwards, not even by a derived class.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class InutilizacaoRetornoFacade : IInutilizacaoRetornoFacade
    {
        public InutilizacaoRetornoFacade(int codigoStatus, string motivo, string protocolo, DateTime dataHoraRecibo)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            Protocolo = protocolo;
            DataHoraRecibo = dataHoraRecibo;
        }

        public int CodigoStatus { get; }
        public string Motivo { get; }
        public string Protocolo { get; }
        public DateTime DataHoraRecibo { get; }
    }
}
