/*
 * Receives a retConsSitNFe status answer for one access key, with the status, the state code and
 * the key. It also holds lists of protNFe protocols and procEventoNFe events, whose types come
 * from the ConsultaSituacaoLoteNotaFiscal namespace. Versao defaults to 4.00 when the object is
 * built in code, and a versao attribute in the XML replaces it.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.SituacaoNotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "retConsSitNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetConsSitNFe
    {
        public RetConsSitNFe()
        {
            Versao = 4.00;
        }

        /// <summary>
        /// This method is static, unlike the error-name method, so it can build a name without an
        /// instance; key "K" gives "K-sti.xml".
        /// </summary>
        public static string ObterNomeDoArquivo(string chaveNfe)
        {
            return string.Format("{0}-sti.xml", chaveNfe);
        }

        /// <summary>
        /// For example, key "K" gives "K-sti.err", pairing it with the static .xml name above.
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string chaveNfe)
        {
            return string.Format("{0}-sti.err", chaveNfe);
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

        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }
        
        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        /// <summary>
        /// XmlElement on the list maps each protNFe as a bare repeated sibling with no wrapper
        /// element, in the same namespace as the root.
        /// </summary>
        [XmlElement(ElementName = "protNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public List<ProtNFe> ProtNFe { get; set; }

        /// <summary>
        /// The events map the same way, as bare repeated procEventoNFe siblings.
        /// </summary>
        [XmlElement(ElementName = "procEventoNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public List<ProcEventoNFe> procEventoNFe { get; set; }
    }
}
