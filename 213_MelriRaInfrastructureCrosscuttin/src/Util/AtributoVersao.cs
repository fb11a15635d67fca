/*
 * Holds a document version as a double for code and as an invariant two-decimal string in the XML
 * versao attribute.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    public abstract class AtributoVersao
    {
        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao 
        { 
            get => Versao.ToString("F2", CultureInfo.InvariantCulture);
            // Parsing accepts only digits and a point, so "4" reads as 4 and writes back as
            // "4.00".
            set => Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }
    }
}
