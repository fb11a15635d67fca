/*
 * Chained builder for the IS total: SetarValorIs overwrites one decimal that starts at zero, and
 * each Criar call wraps the current value in a new TotalISFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalIsFacadeFactory
    {
        private decimal _valorIs;

        public TotalIsFacadeFactory SetarValorIs(decimal valorIs)
        {
            _valorIs = valorIs;
            return this;
        }

        public ITotalISFacade Criar()
        {
            return new TotalISFacade(_valorIs);
        }
    }
}
