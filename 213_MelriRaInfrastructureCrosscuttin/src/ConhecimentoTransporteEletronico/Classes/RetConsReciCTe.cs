/*
 * Reply to a receipt query, holding tpAmb, verAplic, nRec, cStat, xMotivo, cUF, the optional cMsg
 * and xMsg, and a list of protCTe protocols. cMsg is nullable, so a reply without that element
 * leaves it null rather than 0.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [XmlRoot(ElementName = "retConsReciCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class RetConsReciCTe : AtributoVersao
    {
        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "nRec")]
        public string nRec { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        [XmlElement(ElementName = "cMsg")]
        public int? cMsg { get; set; }

        [XmlElement(ElementName = "xMsg")]
        public string xMsg { get; set; }

        [XmlElement(ElementName = "protCTe")]
        public List<ProtCTe> protCTe { get; set; }

        /// <summary>
        /// ToString(CultureInfo.InvariantCulture) on a string returns the same text, so a null
        /// receipt throws NullReferenceException. The text then passes through
        /// HelperString.RemoveCaracteresAlfanumerico, and "-pro-rec.err" is appended.
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string numeroRecibo)
        {
            return HelperString.RemoveCaracteresAlfanumerico(numeroRecibo.ToString(CultureInfo.InvariantCulture)) + "-pro-rec.err";

        }
    }
}
