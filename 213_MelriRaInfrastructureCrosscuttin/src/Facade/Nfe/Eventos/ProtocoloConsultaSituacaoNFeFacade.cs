/*
 * Immutable holder for a status code, a reason and a protocol number, filled once in the
 * constructor. RetornoConsultaSituacaoFacade can collect instances through
 * AdicionarProtocoloConsultaSituacaoNfeFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class ProtocoloConsultaSituacaoNFeFacade : IProtocoloConsultaSituacaoNFeFacade
    {
        public ProtocoloConsultaSituacaoNFeFacade(int codigoStatus, string motivo, string numeroProtocolo)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            NumeroProtocolo = numeroProtocolo;
        }

        public int CodigoStatus { get; }
        public string Motivo { get; }
        public string NumeroProtocolo { get; }
    }
}
