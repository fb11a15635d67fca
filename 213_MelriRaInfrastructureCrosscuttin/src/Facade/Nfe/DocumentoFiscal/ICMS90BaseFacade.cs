/*
 * Creates an ICMS90 group once, in the constructor, and exposes it through Obter. Its inputs are
 * the origin, own ICMS, ST, FCP and FCP ST values, a relief amount with its reason and deduction
 * indicator, the benefit code, and the operation, deferral and effective FCP amounts. Unlike the
 * ICMS70 group it has no ICMS ST relief amount or ST relief reason.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS90BaseFacade : IICMS90Facade
    {
        private readonly ICMS90 _iCMS90;

        public ICMS90BaseFacade(int origem, int modalidadeBaseCalculo, decimal percentualReducao, decimal valorBaseCalculo, decimal percentual, decimal valor, int modalidadeBaseCalculoST, decimal valorBaseCalculoST, decimal percentualMVA, decimal percentualInterno, decimal ValorST, decimal valorBaseCalculoFCP, decimal percentualFCP, decimal valorFCP, decimal valorBaseCalculoFCPST, decimal percentualFCPST, decimal valorFCPST, decimal percentualReducaoBaseCalculoST, decimal valorIcmsDesonerado, int codigoMotivoImpostoDesonerado, int indicadorDesoneracao, string codigoBeneficioFiscal, decimal valorOperacao, decimal percentualDIF, decimal valorDIF, decimal percentualFCPDiferimento, decimal valorFCPDiferimento, decimal valorFCPEfetivo)
        {
            // Every value is copied unchanged except the benefit code. That code is passed through
            // HelperString.LimparEspacos and then HelperString.IsEmptyUseNull before it lands in
            // cBenefRBC, so the raw string from the factory is not stored as given.
            _iCMS90 = new ICMS90
            {
                orig = origem,
                modBC = modalidadeBaseCalculo,
                vBC = valorBaseCalculo,
                pRedBC = percentualReducao,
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
                indDeduzDeson = indicadorDesoneracao,
                cBenefRBC = HelperString.IsEmptyUseNull(HelperString.LimparEspacos(codigoBeneficioFiscal)),
                vICMSOp = valorOperacao,
                pDif = percentualDIF,
                vICMSDif = valorDIF,
                pFCPDif = percentualFCPDiferimento,
                vFCPDif = valorFCPDiferimento,
                vFCPEfet = valorFCPEfetivo
            };
        }

        /// <summary>
        /// The as cast yields the ICMS90 for a matching requested type and null for any other class
        /// type, without throwing.
        /// </summary>
        public TICMS90 Obter<TICMS90>() where TICMS90 : class
        {
            return _iCMS90 as TICMS90;
        }
    }
}
