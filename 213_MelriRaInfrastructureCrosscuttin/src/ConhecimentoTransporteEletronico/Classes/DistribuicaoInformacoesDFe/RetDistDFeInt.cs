using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.DistribuicaoInformacoesDFe
{
    /// <summary>
    /// Root of the distribution reply, version 1.00.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "retDistDFeInt", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class RetDistDFeInt
    {
        public RetDistDFeInt()
        {
            Versao = 1.00;
        }

        /// <summary>
        /// Reply file names use the request's date-time text, with "-dfe-int" and the ".xml" or
        /// ".err" extension.
        /// </summary>
        public string ObterNomeDoArquivo(string dataHora)
        {
            return string.Format("{0}-dfe-int.xml", dataHora);
        }

        public string ObterNomeDoArquivoDeErro(string dataHora)
        {
            return string.Format("{0}-dfe-int.err", dataHora);
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlIgnore]
        public DateTime dhResp { get; set; }

        [XmlElement(ElementName = "dhResp")]
        public string stringDhResp 
        {
            get 
            {
                // dhResp is written without an offset. MinValue gives null and omits the element.
                if (dhResp != DateTime.MinValue)
                    return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}", dhResp, dhResp);
                else
                    return null;
            }
            set 
            {
                dhResp = FormatoDataHora.FormatarDataHora(value);
            }
        }

        /// <summary>
        /// ultNSU and maxNSU are kept as text, so their leading zeros survive.
        /// </summary>
        [XmlElement(ElementName = "ultNSU")]
        public string ultNSU { get; set; }

        [XmlElement(ElementName = "maxNSU")]
        public string maxNSU { get; set; }

        [XmlElement(ElementName = "loteDistDFeInt")]
        public LoteDistDFeInt loteDistDFeInt { get; set; }
    }
}
