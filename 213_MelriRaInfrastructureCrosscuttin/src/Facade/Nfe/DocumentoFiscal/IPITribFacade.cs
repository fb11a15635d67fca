/*
 * Wraps one taxed IPI group filled once in the constructor. IPIBaseFacade reads it with
 * Obter<IPITrib>.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IPITribFacade : IIPITribFacade
    {
        private readonly IPITrib _iPITrib;

        public IPITribFacade(int codigoCst, decimal valorBaseCalculo, decimal percentual, decimal valor, decimal quantidade, decimal valorUnitario, bool ipiPorUnidade)
        {
            // All seven arguments are copied as given, with no calculation or check. vIPI is not
            // derived here from vBC and pIPI, nor from qUnid and vUnid, so the caller supplies
            // matching values along with the IpiPorUnidade flag.
            _iPITrib = new IPITrib() {
                CST = codigoCst,
                vBC = valorBaseCalculo,
                pIPI = percentual,
                vIPI = valor,
                qUnid = quantidade,
                vUnid = valorUnitario,
                IpiPorUnidade = ipiPorUnidade
            };
        }

        /// <summary>
        /// Null for any TIPITrib that the stored IPITrib cannot be cast to.
        /// </summary>
        public TIPITrib Obter<TIPITrib>() where TIPITrib : class
        {
            return _iPITrib as TIPITrib;
        }
    }
}
