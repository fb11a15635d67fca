/*
 * Wraps a single ICMS60 group that is filled once in the constructor from the origin, retained ST
 * and FCP ST amounts, substitute ICMS and effective-ICMS values, and hands it out through a
 * generic Obter.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS60BaseFacade : IICMS60Facade
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so a facade keeps returning the same
        /// ICMS60 instance.
        /// </summary>
        private readonly ICMS60 _iCMS60;

        public ICMS60BaseFacade(int origem, decimal valorBaseCalculoSTRetido, decimal valorSTRetido, decimal percentualST, decimal valorIcmsSubstituto, decimal valorBaseCalculoFCPSTRetido, decimal percentualFCPSTRetido, decimal valorFCPSTRetido, decimal percentualReducaoBaseCalculoIcmsEfetivo, decimal valorBaseCalculoIcmsEfetivo, decimal percentualIcmsEfetivo, decimal valorIcmsEfetivo)
        {
            _iCMS60 = new ICMS60
            {
                orig = origem,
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
        /// Uses an as cast: asking for ICMS60, or a type it derives from or implements, returns the
        /// wrapped group. Any other class type gives null instead of an exception.
        /// </summary>
        public TICMS60 Obter<TICMS60>() where TICMS60 : class
        {
            return _iCMS60 as TICMS60;
        }
    }
}
