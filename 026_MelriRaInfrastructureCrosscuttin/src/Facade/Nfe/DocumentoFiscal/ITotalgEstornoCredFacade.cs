/*
 * ITotalgEstornoCredFacade declares nothing of its own; its contract is the inherited Obter.
 */
namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal
{
    public interface ITotalgEstornoCredFacade : IDocumentoFiscalCoreFacade
    {
    }
}
