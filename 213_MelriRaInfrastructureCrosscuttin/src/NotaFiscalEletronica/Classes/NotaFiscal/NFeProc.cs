/*
 * Models the nfeProc element, which joins a signed NFe with its protocol under a versao attribute
 * that defaults to 4.0 and is written as "4.00". It derives file names for the normal and the
 * denied case from the invoice key.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "nfeProc", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class NFeProc
    {
        public NFeProc()
        {
            Versao = 4.0;
        }

        public string ObterNomeDoArquivo(string chaveNfe)
        {
            // Both names share the ExtrairChaveDfe stem and differ only in suffix: -procNFe.xml
            // here, -den.xml in ObterNomeDoArquivoDenegado.
            return $"{HelperString.ExtrairChaveDfe(chaveNfe)}-procNFe.xml";
        }

        public string ObterNomeDoArquivoDenegado(string chaveNfe)
        {
            return $"{HelperString.ExtrairChaveDfe(chaveNfe)}-den.xml";
        }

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

        [XmlElement(ElementName = "NFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public NFe NFe { get; set; }

        /// <summary>
        /// No namespace is given, so protNFe inherits the nfeProc namespace. Both children start
        /// null and are omitted until set.
        /// </summary>
        [XmlElement(ElementName = "protNFe")]
        public ProtNFe protNFe { get; set; }
    }
}
