/*
 * Result of one processed event as read from a reply: environment, verAplic, cOrgao, cStat,
 * xMotivo, chCTe, event type, sequence number, registration time, nProt and an optional Signature.
 * tpEvento is text here, unlike the int used when sending, so any value reads without parsing.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    public class InfEventoRet
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id { get; set; }

        /// <summary>
        /// The C# name tbAmb maps to the tpAmb element.
        /// </summary>
        [XmlElement(ElementName = "tpAmb")]
        public int tbAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "chCTe")]
        public string chCTe { get; set; }

        [XmlElement(ElementName = "tpEvento")]
        public string tpEvento { get; set; }

        [XmlElement(ElementName = "xEvento")]
        public string xEvento { get; set; }

        [XmlElement(ElementName = "nSeqEvento")]
        public int nSeqEvento { get; set; }
        
        [XmlIgnore]
        public DateTime dhRegEvento { get; set; }

        /// <summary>
        /// Serialized as dhRegEvento. DateTime.MinValue writes nothing; any other value uses the
        /// yyyy-MM-dd, T, HH:mm:ss and zzz-offset layout. Parsing goes through
        /// FormatoDataHora.FormatarDataHora.
        /// </summary>
        [XmlElement(ElementName = "dhRegEvento")]
        public string stringDhEvento
        {
            get
            {
                return dhRegEvento != DateTime.MinValue
                    ? $"{dhRegEvento:yyyy-MM-dd}T{dhRegEvento:HH:mm:ss}{dhRegEvento:zzz}"
                    : null;
            }
            set { dhRegEvento = DFe.Util.FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

		[XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }
    }
}
