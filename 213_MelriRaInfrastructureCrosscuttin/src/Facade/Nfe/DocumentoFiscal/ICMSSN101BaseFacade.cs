/*
 * Wraps one ICMSSN101 group built from four constructor values and exposes it through the same
 * generic Obter pattern that ICMSBaseFacade uses to collect its groups.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMSSN101BaseFacade : IICMSSN101Facade
    {

        private readonly DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN101 _iCMSSN101;

        public ICMSSN101BaseFacade(int origem,
                                   int codigoCSOSNCST,
                                   decimal percentualCreditoSimples,
                                   decimal valorCreditoSimples)
        {
            _iCMSSN101 = new DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSSN101
            {
                orig = origem,
                CSOSN = codigoCSOSNCST,
                pCredSN = percentualCreditoSimples,
                vCredICMSSN = valorCreditoSimples
            };
        }

        /// <summary>
        /// Returns the stored group, or null when the requested type is not one the ICMSSN101
        /// object converts to by reference.
        /// </summary>
        public TICMSSN101 Obter<TICMSSN101>() where TICMSSN101 : class => _iCMSSN101 as TICMSSN101;
    }
}
