/*
 * Marker interface that adds nothing to IDocumentoFiscalCoreFacade, so only its type sets it
 * apart.
 */
namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal
{
    public interface IgRedFacade : IDocumentoFiscalCoreFacade
    {
    }
}
