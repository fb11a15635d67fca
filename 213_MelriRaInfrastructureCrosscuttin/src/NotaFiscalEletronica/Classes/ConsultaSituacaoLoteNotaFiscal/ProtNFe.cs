/*
 * Wraps one infProt result with its versao attribute for XML serialization.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal
{
    public class ProtNFe
    {
        /// <summary>
        /// No constructor sets this, so unless it is assigned or read from XML the attribute is
        /// written as "0.00".
        /// </summary>
        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get
            {
                return Versao.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }

            set
            {
                Versao = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "infProt")]
        public InfProt infProt { get; set; }
    }
}
