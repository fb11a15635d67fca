/*
 * Pairs an alternative barcode with its sale conversion factor. The barcode starts as an empty
 * string and the factor starts at 0.
 */
namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class CodigoBarraAlternativoMobileDto
    {
        #region Campos
        private string codigoBarras = string.Empty;
        #endregion
        #region Propriedades
        public string CodigoBarras
        {
            get => codigoBarras;
            set => codigoBarras = value;
        }
        public int FatorConversaoVenda {set;get;}
        #endregion

    }
}
