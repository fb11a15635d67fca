/*
 * Wraps one IPI group built in the constructor from a framing code and the objects taken from the
 * optional taxed and non-taxed facades; Obter hands that group back.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IPIBaseFacade : IIPIFacade
    {
        private readonly IPI _iPI;

        public IPIBaseFacade(int codigoEnquadramentoIpi, IIPITribFacade iIPITribBaseFacade, IIPINTFacade iIPINTBaseFacade)
        {
            // A null facade leaves its sub-group null, so the taxed or non-taxed part may be
            // absent. The framing code is formatted by HelperInteger.ToStringLeftZero with width
            // 3.
            _iPI = new IPI() {
                cEnq = HelperInteger.ToStringLeftZero(codigoEnquadramentoIpi, 3),
                IPITrib = iIPITribBaseFacade?.Obter<IPITrib>(),
                IPINT = iIPINTBaseFacade?.Obter<IPINT>(),
            };
        }

        /// <summary>
        /// Returns null when TIPI is neither IPI nor a type the stored group can be cast to with
        /// as.
        /// </summary>
        public TIPI Obter<TIPI>() where TIPI : class
        {
            return _iPI as TIPI;
        }
    }
}
