/*
 * Builds a PISOutr group that carries both the rate-based fields (vBC, pPIS) and the
 * quantity-based ones (qBCProd, vAliqProd), plus vPIS, and returns it through Obter<T>.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISOutrBaseFacade : IPISOutrFacade
    {
        private readonly PISOutr _pISOutr;

        public PISOutrBaseFacade(int codigoCST, decimal valorBaseCalculo, decimal percentual, decimal quantidadeVendida, decimal valorUnidade, decimal valor)
        {
            // Every value is copied as received, so fields the caller left unset arrive as 0m.
            // Nothing here chooses between the rate form and the quantity form.
            _pISOutr = new PISOutr
                          {
                              CST = codigoCST,
                              vBC = valorBaseCalculo,
                              pPIS = percentual,
                              qBCProd = quantidadeVendida,
                              vAliqProd = valorUnidade,
                              vPIS = valor,
                          };
        }

        public TPISOutr Obter<TPISOutr>() where TPISOutr : class
        {
            return _pISOutr as TPISOutr;
        }
    }
}
