/*
 * Wraps one ICMSSN900 tag object built in the constructor by copying seventeen arguments straight
 * onto its properties, with no calculation or checks; the generic Obter accessor is the only way
 * to reach it.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN900BaseFacade: IICMSSN900Facade
    {
        private readonly ICMSSN900 _iCMSSN900;

        public ICMSSN900BaseFacade(int origem, int codigoCSOSNCST, int modalidadeBaseCalculo, decimal valorBaseCalculo, decimal percentualReducao, decimal percentual, decimal valor, int modalidadeBaseCalculoST, decimal percentualMVA, decimal valorBaseCalculoST, decimal percentualInterno, decimal valorST, decimal percentualCreditoSimples, decimal valorCreditoSimples, decimal valorBaseCalculoFCPST, decimal percentualFCPST, decimal valorFCPST)
        {
            // Parameter names and tag names differ in places: percentual fills pICMS, valor fills
            // vICMS, and percentualInterno fills pICMSST, so changes must follow this mapping
            // rather than the names.
            _iCMSSN900 = new ICMSSN900
            {
                orig = origem,
                CSOSN = codigoCSOSNCST,
                modBC = modalidadeBaseCalculo,
                vBC = valorBaseCalculo,
                pRedBC = percentualReducao,
                pICMS = percentual,
                vICMS = valor,
                modBCST = modalidadeBaseCalculoST,
                pMVAST = percentualMVA,
                vBCST = valorBaseCalculoST,
                pICMSST = percentualInterno,
                vICMSST = valorST,
                pCredSN = percentualCreditoSimples,
                vCredICMSSN = valorCreditoSimples,
                vBCFCPST = valorBaseCalculoFCPST,
                pFCPST = percentualFCPST,
                vFCPST = valorFCPST
            };
        }

        /// <summary>
        /// Returns the stored object cast with as, which gives null when TICMSSN900 does not match
        /// it.
        /// </summary>
        public TICMSSN900 Obter<TICMSSN900>() where TICMSSN900 : class
        {
            return _iCMSSN900 as TICMSSN900;
        }
    }
}
