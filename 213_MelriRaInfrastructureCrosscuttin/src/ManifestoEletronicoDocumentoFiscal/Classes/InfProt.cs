/*
 * Maps the infProt block of an MDF-e protocol: environment, application version, access key,
 * receipt time, protocol number, digest, cStat, xMotivo and an optional Signature.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    public class InfProt
    {
        [XmlElement(ElementName = "Id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "chMDFe")]
        public string chMDFe { get; set; }

        /// <summary>
        /// The XML serializer reads this as a DateTime directly, so the incoming text must be a
        /// valid xsd dateTime; InfRec instead routes its text through a helper.
        /// </summary>
        [XmlElement(ElementName = "dhRecbto")]
        public DateTime dhRecbto { get; set; }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        [XmlElement(ElementName = "digVal")]
        public string digVal { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "Signature")]
        public signature Signature { get; set; }
    }
}
