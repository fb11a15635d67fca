/*
 * Holds a PISNT group that carries only the CST code and returns it through Obter<T>. Obter<T>
 * yields null for any type the group cannot be cast to.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISNTBaseFacade : IPISNTFacade
    {
        private readonly PISNT _pISNT;

        public PISNTBaseFacade(int codigoCST)
        {
            _pISNT = new PISNT
                         {
                             CST = codigoCST
                         };
        }

        public TPISNT Obter<TPISNT>() where TPISNT : class
        {
            return _pISNT as TPISNT;
        }
    }
}
