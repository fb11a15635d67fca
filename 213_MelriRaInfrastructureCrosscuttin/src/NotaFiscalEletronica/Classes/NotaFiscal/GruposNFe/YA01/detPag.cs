/*
 * One payment-method entry. Its tPag decides whether indPag is written and what default xPag is
 * used.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01
{
    public class detPag
    {
        #region Propriedades

        [XmlIgnore]
        public int indPag { get; set; }

        [XmlElement(ElementName = "indPag")]
        public string stringIndPag
        {
            // indPag is omitted only when tPag is 90; in every other case it is written, even when
            // it is 0.
            get { return (tPag != 90 ? indPag.ToString() : null); }
            set
            {
                // A failed TryParse leaves v at 0, so unreadable text becomes indPag 0 instead of
                // throwing.
                int.TryParse(value, out int v);
                indPag = v;
            }
        }

        [XmlIgnore]
        public int tPag { get; set; }

        [XmlElement(ElementName = "tPag")]
        public string stringTPag
        {
            // Always written as two digits; an unset tPag is written as "00".
            get { return tPag.ToString("00"); }
            set { tPag = int.Parse(value); }
        }

        [XmlIgnore]
        public string xPag { get; set; }

        [XmlElement(ElementName = "xPag")]
        public string stringxPag
        {
            // When tPag is 99 and xPag is null or empty, "Outra" is written; otherwise xPag is
            // written as is, and a null xPag omits the element.
            get { return tPag == 99 && xPag.IsNullOrEmpty() ? "Outra" : xPag; }
            set { xPag = value; }
        }

        [XmlIgnore]
        public decimal vPag { get; set; }

        [XmlElement(ElementName = "vPag")]
        public string stringVPag
        {
            // Always written with two decimals, including "0.00" when vPag is zero.
            get { return vPag.ToString("F2", CultureInfo.InvariantCulture); }
            set { vPag = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "card")]
        public Card card { get; set; }

        #endregion Propriedades
    }
}
