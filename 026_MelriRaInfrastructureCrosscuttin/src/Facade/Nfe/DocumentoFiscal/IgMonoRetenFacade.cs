/*
 * Marker interface with no members of its own; it inherits all of them from
 * IDocumentoFiscalCoreFacade.
 */
namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal
{
    public interface IgMonoRetenFacade : IDocumentoFiscalCoreFacade
    {
    }
}
