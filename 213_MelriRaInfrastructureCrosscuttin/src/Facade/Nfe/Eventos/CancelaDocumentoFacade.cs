/*
 * Carries the four values of a cancellation request (lot id, access key, protocol number and
 * justification) as strings set once by the constructor. The protected setters let subclasses such
 * as CancelamentoDocumentoSubstituicaoFacade reuse this constructor and still assign values.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class CancelaDocumentoFacade : ICancelaDocumentoFacade
    {
        public CancelaDocumentoFacade(string idLoteCancelamento, string chaveAcesso, string numeroProtocolo, string justificativa)
        {
            IdLoteCancelamento = idLoteCancelamento;
            ChaveAcesso = chaveAcesso;
            NumeroProtocolo = numeroProtocolo;
            Justificativa = justificativa;
        }

        public string IdLoteCancelamento { get; protected set; }

        public string ChaveAcesso { get; protected set; }
        public string NumeroProtocolo { get; protected set; }
        public string Justificativa { get; protected set; }
    }
}
