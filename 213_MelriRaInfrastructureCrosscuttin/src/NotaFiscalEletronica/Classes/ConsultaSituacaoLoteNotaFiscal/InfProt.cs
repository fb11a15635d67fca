/*
 * Holds one protocol result (infProt) read from or written to NF-e XML. It converts the receipt
 * timestamp and the message code between typed properties and the text the serializer sees. Empty
 * values (DateTime.MinValue, code 0) become null text, so their elements are left out.
 * MensagemSefaz joins the code and the message for display.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal
{
    public class InfProt
    {
        [XmlAttribute(AttributeName = "Id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        [XmlIgnore]
        public DateTime dhRecbto { get; set; }

        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto
        {
            get
            {
                // MinValue stands for "not set", and returning null makes XmlSerializer skip the
                // element. Otherwise the output has the shape yyyy-MM-ddTHH:mm:ss followed by a
                // UTC offset such as -03:00.
                return dhRecbto == DateTime.MinValue ? null : string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhRecbto, dhRecbto, dhRecbto);
            }

            set
            {
                dhRecbto = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':');
            }
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }

        [XmlElement(ElementName = "digVal")]
        public string digVal { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlIgnore]
        public int cMsg { get; set; }

        [XmlElement(ElementName = "cMsg")]
        public string stringcMsg
        {
            get
            {
                // Code 0 counts as absent, so the cMsg element is omitted rather than written as
                // "0".
                return cMsg == 0 ? null : cMsg.ToString();
            }
            set
            {
                cMsg = HelperString.ToInt(value);
            }
        }

        [XmlElement(ElementName = "xMsg")]
        public string xMsg { get; set; }

        [XmlIgnore]
        public string MensagemSefaz
        {
            get
            {
                // Example: cMsg 123 and xMsg "abc" give "Código da mensagem Sefaz=123 - abc". With
                // cMsg 0 only the message text remains.
                return (cMsg != 0 ? $"Código da mensagem Sefaz={cMsg} - " : string.Empty) + xMsg.ToStringEmptyWhenNull();
            }
        }
    }
}
