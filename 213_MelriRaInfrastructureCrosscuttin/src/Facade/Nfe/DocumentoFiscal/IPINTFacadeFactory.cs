/*
 * Chained builder holding a single CST code for IPINTFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IPINTFacadeFactory
    {
        /// <summary>
        /// Left at 0 if SetarCodigoCst is skipped. Criar passes whatever is stored.
        /// </summary>
        private int _codigoCst;

        public IPINTFacadeFactory SetarCodigoCst(int codigoCst)
        {
            _codigoCst = codigoCst;
            return this;
        }

        public IIPINTFacade Criar()
        {
            return new IPINTFacade(_codigoCst);
        }
    }
}
