/*
 * Models the retConsStatServ response of the status service, read and written through
 * XmlSerializer. The DateTime fields are XmlIgnore and reach the XML only through string companion
 * properties. Those properties format the dates as yyyy-MM-ddTHH:mm:ss and parse them through
 * FormatoDataHora.FormatarDataHora. The constructor presets version 4.00 and tMed -1, so a
 * response without a tMed element keeps -1.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status
{
    [System.Serializable]
    [XmlRoot(ElementName = "retConsStatServ", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetConsStatServ
    {
        public RetConsStatServ()
        {
            Versao = 4.00d;
            tMed = -1;
        }

        /// <summary>
        /// Pairs with ConsStatServ: the same dataHora gives "-sta.xml" here and "-ped-sta.xml" for
        /// the request. ObterNomeDoArquivoDeErro gives "-sta.err".
        /// </summary>
        public string ObterNomeDoArquivo(string dataHora)
        {
            return string.Format("{0}-{1}", dataHora, "sta.xml");
        }

        public string ObterNomeDoArquivoDeErro(string dataHora)
        {
            return string.Format("{0}-{1}", dataHora, "sta.err");
        }

        [XmlIgnore]
        public double Versao { get; set; }
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = Double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        [XmlIgnore]
        public DateTime dhRecbto { get; set; }

        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto
        {
            // DateTime.MinValue, the default when no date was set or read, yields null, and
            // XmlSerializer then omits the dhRecbto element. Any other value is written with no
            // offset and no fraction of seconds, because both format items use the same dhRecbto
            // value.
            get
            {
                if (dhRecbto != DateTime.MinValue)
                    return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}", dhRecbto, dhRecbto);

                return null;
            }
            set
            {
                dhRecbto = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':');
            }
        }

        [XmlElement(ElementName = "tMed")]
        public int tMed { get; set; }

        [XmlIgnore]
        public DateTime dhRetorno { get; set; }

        [XmlElement(ElementName = "dhRetorno")]
        public string stringDhRetorno
        {
            get
            {
                if (dhRetorno != DateTime.MinValue)
                    return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}", dhRetorno, dhRetorno);

                return null;
            }
            // Parses with the same separators as dhRecbto, so both timestamps accept the same text
            // shape.
            set
            {
                dhRetorno = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':');
            }
        }

        [XmlElement(ElementName = "xObs")]
        public string xObs { get; set; }
    }
}
