/*
 * Builds one ICMS10 object from sixteen values and exposes it through Obter as the requested
 * reference type. The values cover the own operation, the ST portion, and the FCP and FCP ST
 * amounts. The constructor only copies them; no totals are computed or cross-checked.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS10BaseFacade : IICMS10Facade
    {
        private readonly ICMS10 _iCMS10;

        public ICMS10BaseFacade(
            int origem,
            int modalidadeBaseCalculo,
            decimal valorBaseCalculo,
            decimal percentual,
            decimal valor,
            int modalidadeBaseCalculoST,
            decimal valorBaseCalculoST,
            decimal percentualMVA,
            decimal percentualInterno,
            decimal ValorST,
            decimal valorBaseCalculoFCP,
            decimal percentualFCP,
            decimal valorFCP,
            decimal valorBaseCalculoFCPST,
            decimal percentualFCPST,
            decimal valorFCPST
            )
        {
            // Where names differ, percentualMVA goes to pMVAST, percentualInterno to pICMSST and
            // ValorST to vICMSST. The rest map by suffix, for example valorBaseCalculoFCPST to
            // vBCFCPST.
            _iCMS10 = new ICMS10()
            {
                orig = origem,
                modBC = modalidadeBaseCalculo,
                vBC = valorBaseCalculo,
                pICMS = percentual,
                vICMS = valor,
                modBCST = modalidadeBaseCalculoST,
                vBCST = valorBaseCalculoST,
                pMVAST = percentualMVA,
                pICMSST = percentualInterno,
                vICMSST = ValorST,
                vBCFCP = valorBaseCalculoFCP,
                pFCP = percentualFCP,
                vFCP = valorFCP,
                vBCFCPST = valorBaseCalculoFCPST,
                pFCPST = percentualFCPST,
                vFCPST = valorFCPST
            };
        }

        public TICMS10 Obter<TICMS10>() where TICMS10 : class
        {
            // Returns null instead of throwing if ICMS10 cannot be converted to TICMS10.
            return _iCMS10 as TICMS10;
        }
    }
}
