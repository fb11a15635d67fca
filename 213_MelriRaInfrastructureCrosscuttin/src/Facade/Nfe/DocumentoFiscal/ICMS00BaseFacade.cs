/*
 * Builds one ICMS00 object in the constructor from seven values and exposes it only through Obter,
 * which converts it to the requested reference type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS00BaseFacade : IICMS00Facade
    {
        private readonly ICMS00 _iCMS00;

        public ICMS00BaseFacade(
            int origem,
            int modalidadeBaseCalculo,
            decimal valorBaseCalculo,
            decimal percentual,
            decimal valor,
            decimal percentualFCP,
            decimal valorFCP
            )
        {
            // Arguments are copied unchanged, with no checks or rounding: origem to orig,
            // modalidadeBaseCalculo to modBC, percentual to pICMS, valor to vICMS, and the FCP
            // pair to pFCP and vFCP.
            _iCMS00 = new ICMS00()
            {
                orig = origem,
                modBC = modalidadeBaseCalculo,
                vBC = valorBaseCalculo,
                pICMS = percentual,
                vICMS = valor,
                pFCP = percentualFCP,
                vFCP = valorFCP
            };
        }

        public TICMS00 Obter<TICMS00>() where TICMS00 : class
        {
            // The as-conversion yields null rather than throwing when ICMS00 cannot be converted
            // to TICMS00, so a caller asking for the wrong type receives null.
            return _iCMS00 as TICMS00;
        }
    }
}
