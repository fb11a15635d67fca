/*
 * Builds one ICMS51 object from thirteen values and exposes it through Obter as the requested
 * reference type. The values include a benefit code, operation and deferred amounts, and FCP. The
 * benefit code is the only value changed on the way in.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS51BaseFacade : IICMS51Facade
    {
        private readonly ICMS51 _iCMS51;

        public ICMS51BaseFacade(
            int origem,
            decimal percentualReducao,
            string codigoBeneficioFiscal,
            decimal valorBaseCalculo,
            decimal percentual,
            decimal valor,
            decimal valorOperacao,
            decimal percentualDIF,
            decimal valorDIF,
            int modalidadeBaseCalculo,
            decimal valorBaseCalculoFCP,
            decimal percentualFCP,
            decimal valorFCP
            )
        {
            _iCMS51 = new ICMS51()
            {
                orig = origem,
                pRedBC = percentualReducao,
                cBenefRBC = codigoBeneficioFiscal.LimparEspacos().IsEmptyUseNull(),
                vBC = valorBaseCalculo,
                pICMS = percentual,
                vICMS = valor,
                vICMSOp = valorOperacao,
                pDif = percentualDIF,
                vICMSDif = valorDIF,
                modBC = modalidadeBaseCalculo,
                vBCFCP = valorBaseCalculoFCP,
                pFCP = percentualFCP,
                vFCP = valorFCP
            };
        }

        public TICMS51 Obter<TICMS51>() where TICMS51 : class
        {
            return _iCMS51 as TICMS51;
        }
    }
}
