/*
 * Wraps one ICMSST tag object whose fifteen properties are copied from the constructor arguments
 * without checks, then exposes it through the generic Obter accessor.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSTBaseFacade : IICMSSTFacade
    {
        private readonly ICMSST _iCMSST;

        /// <summary>
        /// The retained ST value comes sixth, after percentualST and valorIcmsSubstituto, and the
        /// initializer below lists properties in yet another order; only this parameter order
        /// matters to callers.
        /// </summary>
        public ICMSSTBaseFacade(int origem, int cst, decimal valorBaseCalculoStRetido, decimal percentualST, decimal valorIcmsSubstituto, decimal valorStRetido, decimal valorBaseCalculoStDestino, decimal valorStDestino, decimal valorBaseCalculoFCPSTRetido, decimal percentualFCPSTRetido, decimal valorFCPSTRetido, decimal percentualReducaoBaseCalculoIcmsEfetivo, decimal valorBaseCalculoIcmsEfetivo, decimal percentualIcmsEfetivo, decimal valorIcmsEfetivo)
        {
            _iCMSST = new ICMSST
            {
                orig = origem,
                CST = cst,
                vBCSTRet = valorBaseCalculoStRetido,
                pST = percentualST,
                vICMSSubstituto = valorIcmsSubstituto,
                vBCFCPSTRet = valorBaseCalculoFCPSTRetido,
                pFCPSTRet = percentualFCPSTRetido,
                vFCPSTRet = valorFCPSTRetido,
                vICMSSTRet = valorStRetido,
                vBCSTDest = valorBaseCalculoStDestino,
                vICMSSTDest = valorStDestino,
                pRedBCEfet = percentualReducaoBaseCalculoIcmsEfetivo,
                vBCEfet = valorBaseCalculoIcmsEfetivo,
                pICMSEfet = percentualIcmsEfetivo,
                vICMSEfet = valorIcmsEfetivo
            };
        }

        /// <summary>
        /// Gives null rather than an exception when TICMSST is not compatible with ICMSST.
        /// </summary>
        public TICMSST Obter<TICMSST>() where TICMSST : class
        {
            return _iCMSST as TICMSST;
        }
    }
}
