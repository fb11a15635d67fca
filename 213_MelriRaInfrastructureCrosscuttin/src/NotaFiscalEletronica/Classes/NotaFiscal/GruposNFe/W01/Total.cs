/*
 * Aggregates the total groups of a document for XmlSerializer: the child groups are written only
 * when their properties are not null. vNFTot is a number written as two-decimal invariant text,
 * and it is omitted when it is zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01
{
    public class Total
    {
        [XmlElement(ElementName = "ICMSTot")]
        public ICMSTot ICMSTot { get; set; }

        [XmlElement(ElementName = "ISSQNtot")]
        public ISSQNtot ISSQNtot { get; set; }

        /// <summary>
        /// The XML element name here is lowercase "retTrib", while the property is RetTrib.
        /// Renaming the property does not change the XML.
        /// </summary>
        [XmlElement(ElementName = "retTrib")]
        public RetTrib RetTrib { get; set; }

        /// <summary>
        /// Grupo de valores totais de imposto seletivo (ISTot).
        /// </summary>
        [XmlElement(ElementName = "ISTot")]
        public ISTot ISTot { get; set; }

        /// <summary>
        /// Grupo de Totais relativos ao IBS e CBS.
        /// </summary>
        [XmlElement(ElementName = "IBSCBSTot")]
        public IBSCBSTot IBSCBSTot { get; set; }

        [XmlIgnore]
        public decimal vNFTot { get; set; }
        [XmlElement(ElementName = "vNFTot")]
        public string stringvNFTot
        {
            get
            {
                // Zero returns null and omits vNFTot, while 1234.5 is written as "1234.50". The
                // setter accepts digits and '.' only, so a negative total throws FormatException
                // when read.
                if (vNFTot != 0.00M)
                    return vNFTot.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                vNFTot = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
