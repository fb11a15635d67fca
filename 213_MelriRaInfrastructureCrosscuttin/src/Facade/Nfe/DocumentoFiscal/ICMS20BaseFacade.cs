/*
 * Builds one ICMS20 object from twelve values and exposes it through Obter as the requested
 * reference type. The values cover the base reduction, the own ICMS, FCP and the Deson group.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS20BaseFacade : IICMS20Facade
    {
        private readonly ICMS20 _iCMS20;

        public ICMS20BaseFacade(
            int origem,
            int modalidadeBaseCalculo,
            decimal percentualReducao,
            decimal valorBaseCalculo,
            decimal percentual,
            decimal valor,
            decimal valorBaseCalculoFCP,
            decimal percentualFCP,
            decimal valorFCP,
            decimal valorIcmsDesonerado,
            int motivoDesoneracaoIcms,
            int indicadorDesoneracao
            )
        {
            // Nothing is derived here. vBC is taken as given rather than reduced by pRedBC, so
            // with percentualReducao 20 and valorBaseCalculo 100 the object still holds 100.
            // valorIcmsDesonerado goes to vICMSDeson, motivoDesoneracaoIcms to motDesICMS and
            // indicadorDesoneracao to indDeduzDeson.
            _iCMS20 = new ICMS20()
            {
                orig = origem,
                modBC = modalidadeBaseCalculo,
                pRedBC = percentualReducao,
                vBC = valorBaseCalculo,
                pICMS = percentual,
                vICMS = valor,
                vBCFCP = valorBaseCalculoFCP,
                pFCP = percentualFCP,
                vFCP = valorFCP,
                vICMSDeson = valorIcmsDesonerado,
                motDesICMS = motivoDesoneracaoIcms,
                indDeduzDeson = indicadorDesoneracao
            };
        }

        public TICMS20 Obter<TICMS20>() where TICMS20 : class
        {
            return _iCMS20 as TICMS20;
        }
    }
}
