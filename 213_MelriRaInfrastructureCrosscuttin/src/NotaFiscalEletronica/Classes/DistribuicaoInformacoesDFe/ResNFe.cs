/*
 * Maps a resNFe invoice summary in the portalfiscal nfe namespace. The typed values Versao, dhEmi,
 * vNF and dhRecbto are XmlIgnore, and string twins do the conversion, so calling code uses the
 * typed properties. Empty typed values, meaning MinValue dates and a zero vNF, make the twins
 * return null, and XmlSerializer then omits those elements.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe
{
    [Serializable]
    [XmlRoot(ElementName = "resNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class ResNFe
    {
        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        [XmlElement(ElementName = "xNome")]
        public string xNome { get; set; }

        [XmlElement(ElementName = "IE")]
        public string IE { get; set; }

        [XmlIgnore]
        public DateTime dhEmi { get; set; }

        [XmlElement(ElementName = "dhEmi")]
        public string stringDhEmi
        {
            get
            {
                // Emission time keeps its seconds and a zzz offset, in the form
                // yyyy-MM-ddTHH:mm:ss followed by an offset such as -03:00.
                if (dhEmi != DateTime.MinValue)
                    return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhEmi, dhEmi, dhEmi);
                else
                    return null;
            }
            set
            {
                dhEmi = FormatoDataHora.FormatarDataHora(value);
            }
        }

        [XmlElement(ElementName = "tpNF")]
        public int tpNF { get; set; }

        [XmlIgnore]
        public decimal vNF { get; set; }

        [XmlElement(ElementName = "vNF")]
        public string stringVNF
        {
            get
            {
                // A vNF of exactly 0 counts as unset and is not written; any other value gets two
                // decimals in invariant culture, so 1234.5 gives "1234.50".
                if(vNF != 0)
                    return vNF.ToString("F2", CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                // Only digits and a point are accepted: "1234.50" parses, but "-1" or "1,234.50"
                // throws FormatException. Extra decimals are kept in vNF and rounded to two only
                // when written back.
                vNF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "digVal")]
        public string digVal { get; set; }

        [XmlIgnore]
        public DateTime dhRecbto { get; set; }
        
        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto
        {
            get
            {
                // Unlike ResEvento.dhRecbto, this receipt time keeps its time of day and offset on
                // output.
                if (dhRecbto != DateTime.MinValue)
                    return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhRecbto, dhRecbto, dhRecbto);
                else
                    return null;
            }
            set
            {
                dhRecbto = FormatoDataHora.FormatarDataHora(value);
            }
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        [XmlElement(ElementName = "cSitNFe")]
        public int cSitNFe { get; set; }
    }
}
