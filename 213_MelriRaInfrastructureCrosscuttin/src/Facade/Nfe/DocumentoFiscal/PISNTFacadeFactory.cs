/*
 * Fluent builder that stores one CST code. Criar returns the concrete PISNTBaseFacade, and the
 * code is 0 if SetarCodigoCST was never called.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISNTFacadeFactory
    {
        private int _codigoCST;

        public PISNTFacadeFactory SetarCodigoCST(int codigoCST)
        {
            _codigoCST = codigoCST;
            return this;
        }

        public PISNTBaseFacade Criar()
        {
            return new PISNTBaseFacade(_codigoCST);
        }
    }
}
