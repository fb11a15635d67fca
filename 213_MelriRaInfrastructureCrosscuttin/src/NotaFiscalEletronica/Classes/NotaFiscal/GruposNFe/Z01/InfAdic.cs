/*
 * Groups an NF-e's additional-information block: two free-text fields plus lists of contributor
 * observations, fiscal observations and process references.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01
{
    public class InfAdic
    {
        public InfAdic()
        {
            // All three lists start empty rather than null. An empty list produces no elements
            // when serialized, so unused groups disappear from the XML.
            obsCont = new List<ObsCont>();
            obsFisco = new List<ObsFisco>();
            procRef = new List<ProcRef>();
        }

        [XmlElement(ElementName = "infAdFisco")]
        public string infAdFisco { get; set; }

        [XmlElement(ElementName = "infCpl")]
        public string infCpl { get; set; }

        [XmlElement(ElementName = "obsCont")]
        public List<ObsCont> obsCont { get; set; }

        [XmlElement(ElementName = "obsFisco")]
        public List<ObsFisco> obsFisco { get; set; }

        [XmlElement(ElementName = "procRef")]
        public List<ProcRef> procRef { get; set; }
    }
}
