/*
 * Chained builder for the RetTrib group; Criar returns null when the IRRF base is zero, and
 * otherwise returns a new TotalRetTribFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalRetTribFacadeFactory
    {
        private decimal _valorBaseCalculoIrrf;
        private decimal _valorIrrf;

        public TotalRetTribFacadeFactory SetarValorBaseCalculoIrrf(decimal valorBaseCalculoIrrf)
        {
            _valorBaseCalculoIrrf = valorBaseCalculoIrrf;
            return this;
        }

        public TotalRetTribFacadeFactory SetarValorIrrf(decimal valorIrrf)
        {
            _valorIrrf = valorIrrf;
            return this;
        }

        public ITotalRetTribFacade Criar()
        {
            // The IRRF amount is not checked: base 0 with IRRF 15 gives null, while base 100 with
            // IRRF 0 gives a facade.
            if (_valorBaseCalculoIrrf == decimal.Zero) return null;
            return new TotalRetTribFacade(_valorBaseCalculoIrrf, _valorIrrf);
        }
    }
}
