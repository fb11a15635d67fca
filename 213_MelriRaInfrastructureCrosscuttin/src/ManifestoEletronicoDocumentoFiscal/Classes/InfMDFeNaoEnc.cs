/*
 * Holds one entry of the not-closed list returned by the service: an MDF-e access key and its
 * protocol number.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    public class InfMDFeNaoEnc
    {
        [XmlElement(ElementName = "chMDFe")]
        public string chMDFe { get; set; }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }
    }
}
