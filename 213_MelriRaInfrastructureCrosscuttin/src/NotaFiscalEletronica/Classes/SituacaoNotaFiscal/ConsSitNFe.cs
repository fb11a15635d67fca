/*
 * Models the consSitNFe request, which asks for the status of one NFe by its chNFe key and is read
 * and written through XmlSerializer. The constructor presets version 4.00 and xServ "CONSULTAR",
 * so callers fill only tpAmb, chNFe and cUF. cUF is XmlIgnore and never reaches the XML.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.SituacaoNotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "consSitNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class ConsSitNFe
    {
        public ConsSitNFe()
        {
            Versao = 4.00d;
            xServ = "CONSULTAR";
        }

        /// <summary>
        /// Appends a fixed suffix to the key, so key K gives "K-ped-sit.xml".
        /// </summary>
        public string ObterNomeDoArquivo(string chaveNfe)
        {
            return string.Format("{0}-{1}", chaveNfe, @"ped-sit.xml");
        }

        [XmlIgnore]
        public double Versao { get; set; }
        /// <summary>
        /// Writes Versao with two decimals in invariant culture, so 4.0 becomes "4.00" on any
        /// machine. On read, only digits and a decimal point are accepted.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = Double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }

        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        [XmlIgnore]
        public int cUF { get; set; }
    }
}
