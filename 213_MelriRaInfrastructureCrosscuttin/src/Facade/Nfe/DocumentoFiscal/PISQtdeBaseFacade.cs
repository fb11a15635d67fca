/*
 * Wraps a quantity-based PISQtde group built from a CST code, a quantity, a per-unit value and an
 * amount, and returns it through Obter<T>.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISQtdeBaseFacade : IPISQtdeFacade
    {
        private readonly PISQtde _pISQtde;

        public PISQtdeBaseFacade(int codigoCST, decimal quantidade, decimal percentual, decimal valor)
        {
            // The parameter named percentual is written to vAliqProd and quantidade is written to
            // qBCProd. vPIS is stored as given rather than computed from those two.
            _pISQtde = new PISQtde
                          {
                              CST = codigoCST,
                              qBCProd = quantidade,
                              vAliqProd = percentual,
                              vPIS = valor
                          };
        }

        public TPISQtde Obter<TPISQtde>() where TPISQtde : class
        {
            return _pISQtde as TPISQtde;
        }
    }
}
