/*
 * Holds the payment detail of an event for XmlSerializer. Typed values sit on [XmlIgnore]
 * properties, and string wrappers format them for the XML. A wrapper returns null where the
 * element should be left out, since a null string element is not written.
 */
using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos
{
    using System.Xml.Serialization;
    public class DetPagEnv
    {
        [XmlElement(ElementName = "indPag")]
        public int indPag { get; set; }

        [XmlIgnore]
        public int tPag { get; set; }

        [XmlElement(ElementName = "tPag")]
        public string stringTPag
        {
            // Pads to two digits, so tPag 3 is written "03".
            get => tPag.ToString("00");
            set => tPag = int.Parse(value);
        }

        [XmlIgnore]
        public string xPag { get; set; }

        [XmlElement(ElementName = "xPag")]
        public string stringxPag
        {
            // The XML carries "Outra" only when tPag is 99 and xPag is empty. In every other case
            // xPag is written as it is.
            get => this.tPag != 99 || !this.xPag.IsNullOrEmpty() ? xPag : "Outra";

            set => xPag = value;
        }

        [XmlIgnore]
        public decimal vPag { get; set; }

        [XmlElement(ElementName = "vPag")]
        public string stringVPAG
        {
            // Zero means unset and returns null, so no vPag element is written; 12.5 is written
            // "12.50". Parsing accepts only digits and a decimal point, so a sign or surrounding
            // spaces make it throw.
            get => this.vPag == decimal.Zero ? null : this.vPag.ToString("F2", CultureInfo.InvariantCulture);

            set => this.vPag = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        [XmlIgnore]
        public DateTime dPag { get; set; }

        [XmlElement(ElementName = "dPag")]
        public string stringdPag
        {
            // DateTime.MinValue returns null, so the element is dropped. Otherwise only the date
            // part is written.
            get => this.dPag == DateTime.MinValue ? null : string.Format("{0:yyyy-MM-dd}", dPag);

            set => this.dPag = value.FormatarDataHora('-', 'T', ':');
        }

        [XmlElement(ElementName = "CNPJPag")]
        public string CNPJPag { get; set; }

        [XmlElement(ElementName = "UFPag")]
        public string UFPag { get; set; }
        
        [XmlElement(ElementName = "CNPJIF")]
        public string CNPJIF { get; set; }
        
        [XmlIgnore]
        public int tBand { get; set; }
        
        [XmlElement(ElementName = "tBand")]
        public string stringTBand
        {
            // A tBand of zero or less is written "99" rather than omitted; 5 is written "05".
            get => this.tBand > 0 ? this.tBand.ToString("00") : "99";

            set => this.tBand = value != null ? HelperString.ToInt(value) : 0;
        }
        
        [XmlIgnore]
        public string cAut { get; set; }

        [XmlElement(ElementName = "cAut")]
        public string stringcAut
        {
            // An empty cAut returns null, so the element is omitted.
            get => !this.cAut.IsNullOrEmpty() ? cAut : null;

            set => cAut = value;
        }

        [XmlElement(ElementName = "CNPJReceb")]
        public string CNPJReceb { get; set; }
        [XmlElement(ElementName = "UFReceb")]
        public string UFReceb { get; set; }
    }
}
