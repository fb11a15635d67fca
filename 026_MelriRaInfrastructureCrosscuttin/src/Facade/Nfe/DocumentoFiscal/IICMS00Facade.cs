/*
 * IICMS00Facade declares nothing of its own; its contract is the inherited Obter.
 */
namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal
{
    public interface IICMS00Facade : IDocumentoFiscalCoreFacade
    {
    }
}
