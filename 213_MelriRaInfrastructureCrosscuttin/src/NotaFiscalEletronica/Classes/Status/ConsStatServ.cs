/*
 * Models the consStatServ request, which asks a web service for its operating status. The
 * constructor fixes version 4.00 and xServ "STATUS", and the caller sets tpAmb and cUF. Unlike in
 * ConsSitNFe, cUF is serialized here as an element.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status
{
    [System.Serializable]
    [XmlRoot(ElementName = "consStatServ", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class ConsStatServ
    {
        public ConsStatServ()
        {
            Versao = 4.00d;
            xServ = "STATUS";
        }

        /// <summary>
        /// Uses the dataHora text exactly as passed, followed by "-ped-sta.xml"; no date formatting
        /// happens here.
        /// </summary>
        public string ObterNomeDoArquivo(string dataHora)
        {
            return string.Format("{0}-{1}", dataHora, @"ped-sta.xml");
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

        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }
    }
}
