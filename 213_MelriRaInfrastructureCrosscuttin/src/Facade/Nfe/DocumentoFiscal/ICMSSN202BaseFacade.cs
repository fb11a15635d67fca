/*
 * Holds an ICMSSN202 group built from ten constructor values and returns it from Obter as the
 * requested type, or null when the cast does not apply. It carries the same ST and FCP-ST fields
 * as ICMSSN201 but has no credit percentage or credit value.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN202BaseFacade : IICMSSN202Facade
    {
        private readonly DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN202 _iCMSSN202;

        /// <summary>
        /// Eight of the parameters are decimals passed by position, so every caller must keep their
        /// order. percentualMVA lands in pMVAST and percentualInterno in pICMSST.
        /// </summary>
        public ICMSSN202BaseFacade(int origem,
                                   int codigoCSOSNCST,
                                   int modalidadeBaseCalculoST,
                                   decimal percentualMVA,
                                   decimal valorBaseCalculoST,
                                   decimal percentualInterno,
                                   decimal valorST,
                                   decimal valorBaseCalculoFCPST,
                                   decimal percentualFCPST,
                                   decimal valorFCPST)
        {
            _iCMSSN202 = new DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN202
            {
                orig = origem,
                CSOSN = codigoCSOSNCST,
                modBCST = modalidadeBaseCalculoST,
                pMVAST = percentualMVA,
                vBCST = valorBaseCalculoST,
                pICMSST = percentualInterno,
                vICMSST = valorST,
                vBCFCPST = valorBaseCalculoFCPST,
                pFCPST = percentualFCPST,
                vFCPST = valorFCPST
            };
        }

        public TICMSSN202 Obter<TICMSSN202>() where TICMSSN202 : class => _iCMSSN202 as TICMSSN202;
    }
}
