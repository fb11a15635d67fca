/*
 * Wraps one non-taxed IPI group whose only field, the CST code, is fixed at construction.
 * IPIBaseFacade pulls it through Obter<IPINT>.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IPINTFacade : IIPINTFacade
    {
        private readonly IPINT _iPINT;

        public IPINTFacade(int codigoCST)
        {
            _iPINT = new IPINT() {
                CST = codigoCST
            };
        }

        /// <summary>
        /// Yields null when TIPINT is not compatible with IPINT.
        /// </summary>
        public TIPINT Obter<TIPINT>() where TIPINT : class
        {
            return _iPINT as TIPINT;
        }
    }
}
