/*
 * Receives the infEvento block of an event reply as XmlSerializer fills it. It carries the outcome
 * of one event together with the key, type and sequence it refers to. Unlike the outgoing
 * InfEventoEnv, tpEvento stays a string here and Id is a plain attribute with no computed value.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos
{
    using System.Xml.Serialization;

    public class InfEventoRet
    {
        // infEvento
        [XmlAttribute(AttributeName = "Id")]
        public string Id { get; set; }
        [XmlElement(ElementName = "tpAmb")]
        public int tbAmb { get; set; }
        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }
        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }
        /// <summary>
        /// This status belongs to the single event. It is separate from the cStat one level up in
        /// RetEnvEvento, so a reply can carry one code for the envelope and another for the event.
        /// </summary>
        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }
        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }
        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }
        [XmlElement(ElementName = "tpEvento")]
        public string tpEvento { get; set; }
        [XmlElement(ElementName = "xEvento")]
        public string xEvento { get; set; }
        [XmlElement(ElementName = "nSeqEvento")]
        public int nSeqEvento { get; set; }
        [XmlElement(ElementName = "CNPJDest")]
        public string CNPJDest { get; set; }
        [XmlElement(ElementName = "CPFDest")]
        public string CPFDest { get; set; }
        [XmlElement(ElementName = "emailDest")]
        public string emailDest { get; set; }

        [XmlIgnore]
        public DateTime dhRegEvento { get; set; }

        /// <summary>
        /// Data e hora do evento no formato AAAA-MM-DDTHH:MM:SSTZD (UTC)
        /// </summary>
        [XmlElement(ElementName = "dhRegEvento")]
        public string stringDhEvento
        {
            // DateTime.MinValue, which is the value when the element was never read or set, gives
            // null, so nothing is written. Otherwise the output joins the date, a literal T, the
            // time and the zzz offset. The zzz offset follows the value's Kind: +00:00 for a UTC
            // value, and the machine's offset for a Local or Unspecified one.
            get => this.dhRegEvento == DateTime.MinValue
                            ? null
                            : string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", this.dhRegEvento, this.dhRegEvento, this.dhRegEvento);

            set => this.dhRegEvento = value.FormatarDataHora('-', 'T', ':');
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        /// <summary>
        /// Signature do modelo XMLdsig das informações do Evento.
        /// </summary>
        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }
    }
}
