/*
 * Wraps a single ICMSSN500 tag object, filled once in the constructor from thirteen scalar
 * arguments and then reachable only through the generic Obter accessor. The readonly field keeps
 * that same object for the facade's lifetime, and no argument is checked or recalculated on the
 * way in.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN500BaseFacade: IICMSSN500Facade
    {
        private readonly ICMSSN500 _iCMSSN500;

        public ICMSSN500BaseFacade(int origem, int codigoCSOSNCST, decimal valorBaseCalculoSTRetido, decimal valorSTRetido, decimal percentualST, decimal valorIcmsSubstituto, decimal valorBaseCalculoFCPSTRetido, decimal percentualFCPSTRetido, decimal valorFCPSTRetido, decimal percentualReducaoBaseCalculoIcmsEfetivo, decimal valorBaseCalculoIcmsEfetivo, decimal percentualIcmsEfetivo, decimal valorIcmsEfetivo)
        {
            _iCMSSN500 = new ICMSSN500
            {
                orig = origem,
                CSOSN = codigoCSOSNCST,
                vBCSTRet = valorBaseCalculoSTRetido,
                vICMSSTRet = valorSTRetido,
                pST = percentualST,
                vICMSSubstituto = valorIcmsSubstituto,
                vBCFCPSTRet = valorBaseCalculoFCPSTRetido,
                pFCPSTRet = percentualFCPSTRetido,
                vFCPSTRet = valorFCPSTRetido,
                pRedBCEfet = percentualReducaoBaseCalculoIcmsEfetivo,
                vBCEfet = valorBaseCalculoIcmsEfetivo,
                pICMSEfet = percentualIcmsEfetivo,
                vICMSEfet = valorIcmsEfetivo
            };
        }

        /// <summary>
        /// The as cast yields null instead of throwing when the requested type is not compatible
        /// with ICMSSN500, so callers must ask for a matching type or check for null.
        /// </summary>
        public TICMSSN500 Obter<TICMSSN500>() where TICMSSN500 : class
        {
            return _iCMSSN500 as TICMSSN500;
        }
    }
}
