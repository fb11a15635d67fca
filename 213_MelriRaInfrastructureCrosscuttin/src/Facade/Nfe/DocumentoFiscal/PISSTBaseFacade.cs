/*
 * Wraps a PISST group that has only a base, a rate and an amount, with no CST. It uses the R01
 * group classes rather than the Q01 ones used by the other PIS facades, and returns the group
 * through Obter<T>.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.R01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISSTBaseFacade : IPISSTFacade
    {
        private readonly PISST _pISST;

        public PISSTBaseFacade(decimal valorBaseCalculoST, decimal percentualST, decimal valorST)
        {
            _pISST = new PISST
                         {
                             vBC = valorBaseCalculoST,
                             pPIS = percentualST,
                             vPIS = valorST
                         };
        }

        public TPISST Obter<TPISST>() where TPISST : class
        {
            // Returns null when TPISST cannot be cast from PISST.
            return _pISST as TPISST;
        }
    }
}
