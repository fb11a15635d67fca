/*
 * Wraps a PISAliq group that is filled once from a CST code, a calculation base, a rate and an
 * amount, and hands it back through Obter<T>. The values are stored as given, and nothing here
 * computes vPIS from vBC and pPIS.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISAliqBaseFacade : IPISAliqFacade
    {
        private readonly PISAliq _pISAliq;

        public PISAliqBaseFacade(int codigoCST, decimal valorBaseCalculo, decimal percentual, decimal valor)
        {
            _pISAliq = new PISAliq
                          {
                              CST = codigoCST,
                              vBC = valorBaseCalculo,
                              pPIS = percentual,
                              vPIS = valor
                          };
        }

        public TPISAliq Obter<TPISAliq>() where TPISAliq : class
        {
            // The `as` cast returns null instead of throwing when TPISAliq is neither PISAliq nor
            // a type PISAliq can be cast to.
            return _pISAliq as TPISAliq;
        }
    }
}
