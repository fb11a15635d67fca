/*
 * Receives the retDownloadNFe answer: the overall status, the response time, and a retNFe holding
 * the per-key result with the processed invoice. No constructor sets defaults, so Versao stays 0
 * until a versao attribute is read, and a fresh instance would serialize it as "0.00". The two
 * name methods build .xml and .err names from the same dataHora stamp.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DownloadNotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "retDownloadNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetDownloadNFe
    {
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
                // The response time is written without an offset, and a MinValue dhResp is omitted
                // on output.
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
        /// This is null when the response carries no retNFe; the invoice itself is at
        /// retNFe.procNFe.nfeProc.
        /// </summary>
        [XmlElement(ElementName = "retNFe")]
        public RetNFe retNFe { get; set; }
        
        /// <summary>
        /// For example, dataHora "abc" gives "abc-ret-nfe-down.xml", and the error variant gives
        /// "abc-ret-nfe-down.err".
        /// </summary>
        public string ObterNomeDoArquivo(string dataHora)
        {
            return string.Format("{0}-ret-nfe-down.xml", dataHora);
        }

        public string ObterNomeDoArquivoDeErro(string dataHora)
        {
            return string.Format("{0}-ret-nfe-down.err", dataHora);
        }
    }
}
