/*
 * Builds one ICMS30 object from twelve values and exposes it through Obter as the requested
 * reference type. The values cover the ST portion, its FCP ST part and the Deson group; no
 * own-operation base or value is among them.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS30BaseFacade : IICMS30Facade
    {
        private readonly ICMS30 _iCMS30;

        public ICMS30BaseFacade(
            int origem,
            int modalidadeBaseCalculoST,
            decimal valorBaseCalculoST,
            decimal percentualMVA,
            decimal percentualInterno,
            decimal ValorST,
            decimal valorBaseCalculoFCPST,
            decimal percentualFCPST,
            decimal valorFCPST,
            decimal valorIcmsDesonerado,
            int motivoDesoneracaoIcms,
            int indicadorDesoneracao
            )
        {
            // The ST fields map as in ICMS10: percentualMVA to pMVAST, percentualInterno to
            // pICMSST and ValorST to vICMSST. The Deson trio maps as in ICMS20, and every value is
            // copied unchanged.
            _iCMS30 = new ICMS30()
            {
                orig = origem,
                modBCST = modalidadeBaseCalculoST,
                pMVAST = percentualMVA,
                vBCST = valorBaseCalculoST,
                pICMSST = percentualInterno,
                vICMSST = ValorST,
                vBCFCPST = valorBaseCalculoFCPST,
                pFCPST = percentualFCPST,
                vFCPST = valorFCPST,
                vICMSDeson = valorIcmsDesonerado,
                motDesICMS = motivoDesoneracaoIcms,
                indDeduzDeson = indicadorDesoneracao
            };
        }

        public TICMS30 Obter<TICMS30>() where TICMS30 : class
        {
            // A type argument that ICMS30 cannot be converted to yields null.
            return _iCMS30 as TICMS30;
        }
    }
}
