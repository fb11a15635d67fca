/*
 * Protocol details for one document: Id, tpAmb, verAplic, chCTe, receipt time, nProt, digVal,
 * cStat, xMotivo and an optional Signature. dhRecbto is a plain DateTime, so XmlSerializer reads
 * and writes it in its own xs:dateTime form. The event classes instead go through a string
 * wrapper.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    public class InfProt : IStatusMotivo, IStatusMotivoProtocolo
    {
        [XmlElement(ElementName = "Id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "chCTe")]
        public string chCTe { get; set; }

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
