/*
 * Fluent builder that keeps optional IFatFacade and IDupFacade values and passes them to
 * CobrBaseFacade on Criar. Setting neither is allowed and produces a facade whose Obter returns
 * null.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class CobrFacadeFactory
    {
        private IFatFacade _fat;
        private IDupFacade _dup;

        public CobrFacadeFactory SetarFat(IFatFacade fat)
        {
            _fat = fat;
            return this;
        }

        public CobrFacadeFactory SetarDup(IDupFacade dup)
        {
            _dup = dup;
            return this;
        }

        public ICobrFacade Criar()
        {
            return new CobrBaseFacade(_fat, _dup);
        }
    }
}
