/*
 * Turns the flat argument list of an ICMS70 tax group into an ICMS70 object at construction time.
 * It covers the own ICMS base, reduction, rate and amount, the ST block, the FCP and FCP ST
 * blocks, and the relieved ICMS and ICMS ST amounts with their reason codes and deduction
 * indicator. Callers read the object back through Obter.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS70BaseFacade : IICMS70Facade
    {
        private readonly ICMS70 _iCMS70;

        public ICMS70BaseFacade(int origem, int modalidadeBaseCalculo, decimal percentualReducao, decimal valorBaseCalculo, decimal percentual, decimal valor, int modalidadeBaseCalculoST, decimal valorBaseCalculoST, decimal percentualMVA, decimal percentualInterno, decimal ValorST, decimal valorBaseCalculoFCP, decimal percentualFCP, decimal valorFCP, decimal valorBaseCalculoFCPST, decimal percentualFCPST, decimal valorFCPST, decimal percentualReducaoBaseCalculoST, decimal valorIcmsDesonerado, int codigoMotivoImpostoDesonerado, int codigoMotivoImpostoDesoneradoSt, decimal valorIcmsDesoneradoSubstituicaoTributaria, int indicadorDesoneracao)
        {
            // Object-initializer assignments go by property name, so their order here (for example
            // pMVAST before vBCST) need not follow the parameter order. Only the caller's
            // positional arguments must line up with the parameter list.
            _iCMS70 = new ICMS70
            {
                orig = origem,
                modBC = modalidadeBaseCalculo,
                pRedBC = percentualReducao,
                vBC = valorBaseCalculo,
                pICMS = percentual,
                vICMS = valor,
                modBCST = modalidadeBaseCalculoST,
                pMVAST = percentualMVA,
                vBCST = valorBaseCalculoST,
                pICMSST = percentualInterno,
                vICMSST = ValorST,
                vBCFCP = valorBaseCalculoFCP,
                pFCP = percentualFCP,
                vFCP = valorFCP,
                vBCFCPST = valorBaseCalculoFCPST,
                pFCPST = percentualFCPST,
                vFCPST = valorFCPST,
                pRedBCST = percentualReducaoBaseCalculoST,
                vICMSDeson = valorIcmsDesonerado,
                motDesICMS = codigoMotivoImpostoDesonerado,
                motDesICMSST = codigoMotivoImpostoDesoneradoSt,
                vICMSSTDeson = valorIcmsDesoneradoSubstituicaoTributaria,
                indDeduzDeson = indicadorDesoneracao
            };
        }

        /// <summary>
        /// Returns the wrapped ICMS70 if it is a TICMS70, otherwise null; the class constraint is
        /// what allows the as cast.
        /// </summary>
        public TICMS70 Obter<TICMS70>() where TICMS70 : class
        {
            return _iCMS70 as TICMS70;
        }
    }
}
