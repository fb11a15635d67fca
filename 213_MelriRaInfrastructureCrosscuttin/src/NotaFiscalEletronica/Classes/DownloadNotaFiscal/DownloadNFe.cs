/*
 * Builds a downloadNFe request in the portalfiscal nfe namespace that asks for one access key
 * (chNFe) for a CNPJ and an environment. The constructor fixes Versao at 1.00 and xServ at
 * "DOWNLOAD NFE", which leaves tpAmb, CNPJ and chNFe for the caller to set.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DownloadNotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "downloadNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class DownloadNFe
    {
        public DownloadNFe()
        {
            Versao = 1.00;
            xServ = "DOWNLOAD NFE";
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

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        /// <summary>
        /// The request file name is dataHora plus a suffix; for example, "abc" gives
        /// "abc-nfe-down.xml", alongside the ret-nfe-down names used by RetDownloadNFe.
        /// </summary>
        public string ObterNomeDoArquivo(string dataHora)
        {
            return string.Format("{0}-nfe-down.xml", dataHora);
        }
    }
}
