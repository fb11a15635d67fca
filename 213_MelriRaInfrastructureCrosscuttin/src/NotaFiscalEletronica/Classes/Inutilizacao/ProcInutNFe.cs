/*
 * Pairs the sent inutNFe with its retInutNFe under a procInutNFe root at version 4.00. The
 * constructor creates both children, so callers can fill them directly, and deserialization
 * replaces them with the parsed elements when those elements are present. The file names use the
 * id passed in, with .xml for the processed document and .err for errors.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao
{
    [Serializable]
    [XmlRoot(ElementName = "procInutNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class ProcInutNFe
    {
        public ProcInutNFe()
        {
            Versao = 4.00;
            InutNFe = new InutNFe();
            RetInutNFe = new RetInutNFe();
        }

        public string ObterNomeDoArquivo(string id)
        {
            return id + "-procInutNFe.xml";
        }

        public string ObterNomeDoArquivoDeErro(string id)
        {
            return id + "-procInutNFe.err";
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
        
        [XmlElement(ElementName = "inutNFe")]
        public InutNFe InutNFe { get; set; }

        [XmlElement(ElementName = "retInutNFe")]
        public RetInutNFe RetInutNFe { get; set; }
    }
}
