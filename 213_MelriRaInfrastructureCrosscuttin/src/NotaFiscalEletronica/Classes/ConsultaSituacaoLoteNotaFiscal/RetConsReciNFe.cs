/*
 * Models the retConsReciNFe response to a receipt query: status fields, the receipt number and a
 * list of protNFe results, one per returned protocol. Version and timestamp are exposed as typed
 * properties and converted to and from text for the serializer. Two helpers derive the file names
 * for storing the response or an error for a given receipt.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "retConsReciNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetConsReciNFe
    {
        public RetConsReciNFe()
        {
            // Written as "3.10". Deserializing replaces it with the attribute's value.
            Versao = 3.10;
            // Starting with an empty list lets callers add or enumerate results without a null
            // check.
            ProtNFe = new List<ProtNFe>();
        }

        public string ObterNomeDoArquivo(long numeroRecibo)
        {
            return $"{HelperString.RemoveCaracteresAlfanumerico(numeroRecibo.ToString(System.Globalization.CultureInfo.InvariantCulture))}-pro-rec.xml";
        }

        public string ObterNomeDoArquivoDeErro(long numeroRecibo)
        {
            // Uses the same receipt-derived stem as ObterNomeDoArquivo and differs only in the
            // .err extension.
            return $"{HelperString.RemoveCaracteresAlfanumerico(numeroRecibo.ToString(System.Globalization.CultureInfo.InvariantCulture))}-pro-rec.err";
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get
            {
                return Versao.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }

            set
            {
                Versao = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "nRec")]
        public long nRec { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "cUF")]
        public int cUF { get; set; }

        /// <summary>
        /// Kept as raw text, unlike InfProt, which converts its cMsg to an int.
        /// </summary>
        [XmlElement(ElementName = "cMsg")]
        public string cMsg { get; set; }

        [XmlIgnore]
        public DateTime dhRecbto { get; set; }

        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto
        {
            get
            {
                // MinValue means "not received" and yields null, so the element is omitted.
                // Otherwise the date, a literal T, the time and the UTC offset are concatenated.
                return dhRecbto == DateTime.MinValue ? null : $"{dhRecbto:yyyy-MM-dd}T{dhRecbto:HH:mm:ss}{dhRecbto:zzz}";
            }

            set
            {
                dhRecbto = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':');
            }
        }

        [XmlElement(ElementName = "xMsg")]
        public string xMsg { get; set; }

        /// <summary>
        /// There is no wrapper element, so each item is a repeated protNFe sibling directly under
        /// retConsReciNFe.
        /// </summary>
        [XmlElement(ElementName = "protNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public List<ProtNFe> ProtNFe { get; set; }

    }
}
