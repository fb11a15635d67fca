/*
 * Reads or writes a resEvento summary in the portalfiscal nfe namespace. The typed values Versao,
 * dhEvento and dhRecbto are XmlIgnore, and string twins carry them on the wire, converting in both
 * directions, so calling code should read and set the typed properties. A DateTime left at
 * MinValue makes its twin return null, and XmlSerializer then leaves that element out.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe
{
    [Serializable]
    [XmlRoot(ElementName = "resEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class ResEvento
    {
        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        [XmlIgnore]
        public DateTime dhEvento { get; set; }

        [XmlElement(ElementName = "dhEvento")]
        public string stringDhEvento 
        {
            get
            {
                // Writes the date, a literal T, the time in seconds and a zzz offset such as
                // -03:00; MinValue means the value is unset.
                if (dhEvento != DateTime.MinValue)
                    return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhEvento, dhEvento, dhEvento);
                else
                    return null;
            }
            set
            {
                // Incoming text is turned into dhEvento by FormatoDataHora.FormatarDataHora.
                dhEvento = FormatoDataHora.FormatarDataHora(value);
            }
        }

        [XmlElement(ElementName = "tpEvento")]
        public string tpEvento { get; set; }

        [XmlElement(ElementName = "nSeqEvento")]
        public int nSeqEvento { get; set; }

        [XmlElement(ElementName = "xEvento")]
        public string xEvento { get; set; }

        [XmlIgnore]
        public DateTime dhRecbto { get; set; }

        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto 
        {
            get
            {
                // Unlike dhEvento, the receipt time is written as a date only (yyyy-MM-dd), so its
                // time of day is lost when the object is read and written back.
                if (dhRecbto != DateTime.MinValue)
                    return dhRecbto.ToString(@"yyyy-MM-dd");
                else
                    return null;
            }
            set
            {
                // To match the date-only output, the setter parses with FormatarData rather than
                // FormatarDataHora.
                dhRecbto = FormatoDataHora.FormatarData(value);
            }
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }
    }
}
