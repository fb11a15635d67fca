/*
 * Builds one ICMSSN201 group from twelve values in its constructor and exposes it through Obter,
 * which returns the stored object cast to the requested type, or null. The group combines the
 * credit fields also used by ICMSSN101 with the ST and FCP-ST fields also found in ICMSSN202.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN201BaseFacade : IICMSSN201Facade
    {
        private readonly DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN201 _iCMSSN201;

        /// <summary>
        /// Parameters are positional and ten of them are decimals, so a caller that swaps two of
        /// them still compiles. ICMSSN201FacadeFactory.Criar relies on this exact order.
        /// </summary>
        public ICMSSN201BaseFacade(int origem, 
                                   int codigoCSOSNCST, 
                                   decimal percentualCreditoSimples, 
                                   decimal valorCreditoSimples, 
                                   int modalidadeBaseCalculoST, 
                                   decimal percentualMVA, 
                                   decimal valorBaseCalculoST, 
                                   decimal percentualInterno, 
                                   decimal valorST, 
                                   decimal valorBaseCalculoFCPST,
                                   decimal percentualFCPST, 
                                   decimal valorFCPST)
        {
            // Parameter names differ from the group's properties: percentualMVA fills pMVAST and
            // percentualInterno fills pICMSST. The initializer order also does not follow the
            // parameter order.
            _iCMSSN201 = new DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN201
            {
                orig = origem,
                CSOSN = codigoCSOSNCST,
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

        public TICMSSN201 Obter<TICMSSN201>() where TICMSSN201 : class => _iCMSSN201 as TICMSSN201;
    }
}
