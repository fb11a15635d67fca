/*
 * Maps the infInut block returned inside retInutNFe: the status, an echo of the voided range, and
 * the protocol number. Id is XmlIgnore, and stringId writes it with an "ID" prefix after
 * HelperString.RemoveCaracteresAlfanumerico, falling back to nProt when Id is blank. Unlike
 * InfInut, tpAmb, ano, mod and serie are strings here, and the range bounds are int instead of
 * long.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao
{
    public class InfRetInut
    {
        [XmlIgnore]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "Id")]
        public string stringId
        {
            // Text read from the attribute is stored unchanged in Id. Output always starts with
            // "ID", followed by the cleaned Id, or by the cleaned nProt when Id is null, empty or
            // whitespace.
            get
            {
                if (string.IsNullOrWhiteSpace(Id))
                    return "ID" + HelperString.RemoveCaracteresAlfanumerico(nProt);
                else
                    return "ID" + HelperString.RemoveCaracteresAlfanumerico(Id);
            }
            set
            {
                Id = value;
            }
        }

        [XmlElement(ElementName = "tpAmb")]
        public string tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        [XmlElement(ElementName = "ano")]
        public string ano { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        [XmlElement(ElementName = "mod")]
        public string mod { get; set; }

        [XmlElement(ElementName = "serie")]
        public string serie { get; set; }

        /// <summary>
        /// As int values, both bounds are capped at 2147483647, while InfInut uses long for the
        /// same fields.
        /// </summary>
        [XmlElement(ElementName = "nNFIni")]
        public int nNFIni { get; set; }

        [XmlElement(ElementName = "nNFFin")]
        public int nNFFin { get; set; }

        [XmlIgnore]
        public DateTime dhRecbto { get; set; }

        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto
        {
            get
            {
                // The receipt time is written without an offset, and a MinValue dhRecbto omits the
                // element.
                if (dhRecbto != DateTime.MinValue)
                    return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}", dhRecbto, dhRecbto);
                else
                    return null;
            }
            set
            {
                dhRecbto = FormatoDataHora.FormatarDataHora(value); 
            }
        }

        [XmlElement(ElementName = "nProt")]
        public string nProt { get; set; }
    }
}
