/*
 * Maps the infRec block returned on batch submission: receipt number, receipt time and tMed.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    public class InfRec
    {
        [XmlElement(ElementName = "nRec")]
        public string nRec { get; set; }

        [XmlIgnore]
        public DateTime dhRecbto { get; set; }

        /// <summary>
        /// Serialization goes only through this string. A MinValue time yields null, so the element
        /// is omitted; any other value is written as date and time with no offset. Incoming text is
        /// converted by FormatarDataHora.
        /// </summary>
        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto
        {
            get => dhRecbto == DateTime.MinValue ? null : $"{dhRecbto:yyyy-MM-dd}T{dhRecbto:HH:mm:ss}";
            set => dhRecbto = FormatoDataHora.FormatarDataHora(value);
        }

        [XmlElement(ElementName = "tMed")]
        public int tMed { get; set; }
    }
}
