/*
 * Extends the document-cancellation facade contract with a read-only access key, ChaveAcesso.
 */
namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    public interface ICancelaDocumentoPorSubstituicaoFacade : ICancelaDocumentoFacade
    {
        string ChaveAcesso { get; }
    }
}
