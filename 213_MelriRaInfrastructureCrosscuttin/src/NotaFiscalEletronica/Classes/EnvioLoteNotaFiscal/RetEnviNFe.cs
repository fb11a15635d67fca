/*
 * The deserialization target for the retEnviNFe response to a batch submission. It carries the
 * status code and reason, the state, the receipt time, infRec with nRec and tMed, and any protNFe
 * entries. Helper methods give the file names used to store the response, or its error, for a
 * batch id.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal
{
    public class InfRec
    {
        [XmlElement(ElementName = "nRec")]
        public Int64 nRec { get; set; }

        [XmlElement(ElementName = "tMed")]
        public Int32 tMed { get; set; }
    }

    [Serializable]
    [XmlRoot(ElementName = "retEnviNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetEnviNFe
    {
        /// <summary>
        /// For idLote "123" this gives "123-rec.xml", and ObterNomeDoArquivoDeErro gives
        /// "123-rec.err".
        /// </summary>
        public string ObterNomeDoArquivo(string idLote)
        {
            return string.Concat(idLote, "-rec.xml");
        }

        public string ObterNomeDoArquivoDeErro(string idLote)
        {
            return string.Concat(idLote, "-rec.err");
        }

        [XmlIgnore]
        public double Versao { get; set; }

        /// <summary>
        /// Uses the same two-decimal invariant-culture mapping as EnviNFe.stringVersao, so "4.00"
        /// parses to 4.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return this.Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.Versao = Double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "tpAmb")]
        public Int32 tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "cStat")]
        public Int32 cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "cUF")]
        public Int32 cUF { get; set; }

        [XmlIgnore]
        public DateTime dhRecbto { get; set; }

        [XmlElement(ElementName = "dhRecbto")]
        public string stringDhRecbto
        {
            // A receipt time of DateTime.MinValue, the default when none was set, returns null so
            // XmlSerializer leaves the element out. Otherwise the value is written as
            // year-month-day, a T, then hours:minutes:seconds, with no fraction or offset.
            get
            {
                if (this.dhRecbto == DateTime.MinValue)
                    return null;

                return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}", this.dhRecbto, this.dhRecbto);
            }

            set { this.dhRecbto = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        [XmlElement(ElementName = "infRec")]
        public InfRec infRec { get; set; }

        [XmlElement(ElementName = "protNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public List<Classes.ConsultaSituacaoLoteNotaFiscal.ProtNFe> protNFe { get; set; }
    }
}
