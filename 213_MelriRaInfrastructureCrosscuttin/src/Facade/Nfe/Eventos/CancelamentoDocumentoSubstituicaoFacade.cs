/*
 * Extends the cancellation request with a substitute key. Every inherited value goes through the
 * base constructor, and ChaveSubstituta, taken from the first parameter, is assigned afterwards.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class CancelamentoDocumentoSubstituicaoFacade : CancelaDocumentoFacade
    {
        public CancelamentoDocumentoSubstituicaoFacade(string chaveSubstituta, string idLoteCancelamento, string chaveAcesso, string numeroProtocolo, string justificativa)
        : base(idLoteCancelamento, chaveAcesso, numeroProtocolo, justificativa)
        {
            ChaveSubstituta = chaveSubstituta;
        }
        
        public string ChaveSubstituta { get; protected set; }
    }
}
