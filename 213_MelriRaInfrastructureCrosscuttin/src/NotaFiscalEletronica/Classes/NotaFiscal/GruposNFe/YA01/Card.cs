/*
 * Card details for a payment. The wrappers make sure tBand always has a two-digit code and cAut is
 * left out when empty.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01
{
    public class Card
    {
        #region Propriedades

        /// <summary>
        /// A plain int, so tpIntegra is always written, as 0 when unset.
        /// </summary>
        [XmlElement(ElementName = "tpIntegra")]
        public int tpIntegra { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlIgnore]
        public int tBand { get; set; }

        [XmlElement(ElementName = "tBand")]
        public string stringTBand
        {
            // Positive codes are padded to two digits (3 becomes "03"); 0 or a negative value
            // writes "99".
            get { return tBand > 0 ? tBand.ToString("00") : "99"; }
            // Null input stores 0, which the getter then writes as "99".
            set { tBand = value != null ? value.ToInt() : 0; }
        }

        [XmlIgnore]
        public string cAut { get; set; }

        [XmlElement(ElementName = "cAut")]
        public string stringcAut
        {
            // Null or empty cAut returns null, so the element is omitted.
            get { return !cAut.IsNullOrEmpty() ? cAut : null; }
            set { cAut = value; }
        }

        #endregion Propriedades
    }
}
