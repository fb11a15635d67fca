/*
 * Holds the fields that every response type here shares: environment, application version, status
 * code and reason, UF code and receipt time. The time is kept as a DateTime and goes to and from
 * XML through a string property.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    public abstract class RetornoAtributoVersao : AtributoVersao
    {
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

        /// <summary>
        /// Only stringDhRecbto reaches the XML, so the text format is set in a single place.
        /// </summary>
        [XmlIgnore]
        public DateTime dhRecbto { get; set; }

        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto
        {
            get
            {
                // An unset DateTime returns null, so XmlSerializer writes no dhRecbto element.
                if (dhRecbto == DateTime.MinValue)
                    return null;

                // Writes the date, then a literal T, then the time, with no fraction and no
                // offset.
                return string.Format($"{dhRecbto:yyyy-MM-dd}T{dhRecbto:HH:mm:ss}");
            }

            // Incoming text goes to FormatarDataHora with the '-', 'T' and ':' separators, and the
            // result is stored in dhRecbto.
            set => dhRecbto = value.FormatarDataHora('-', 'T', ':');
        }
    }
}
