/*
 * Maps the infEvento block of an MDF-e event reply, filled by deserialization. Unlike the request
 * side, tpEvento is kept as a string here, and the registration time moves through stringDhEvento.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    public class InfEventoRet : RetornoAtributoVersao
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }

        [XmlElement(ElementName = "chMDFe")]
        public string chMDFe { get; set; }

        [XmlElement(ElementName = "tpEvento")]
        public string tpEvento { get; set; }

        [XmlElement(ElementName = "xEvento")]
        public string xEvento { get; set; }


        [XmlElement(ElementName = "nSeqEvento")]
        public int nSeqEvento { get; set; }

        [XmlIgnore]
        public System.DateTime dhRegEvento { get; set; }

        [XmlElement(ElementName = "dhRegEvento")]
        public string stringDhEvento
        {
            get
            {
                // A dhRegEvento left at MinValue serializes as null, so the element is omitted.
                // Otherwise it is written as yyyy-MM-ddTHH:mm:ss plus the local system offset.
                return dhRegEvento == System.DateTime.MinValue
                   ? null
                   : string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhRegEvento, dhRegEvento, dhRegEvento);
            }
            // Incoming text is parsed by FormatoDataHora.FormatarDataHora with the same separators
            // InfEventoEnvMDFe uses.
            set { dhRegEvento = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }
    }
}
