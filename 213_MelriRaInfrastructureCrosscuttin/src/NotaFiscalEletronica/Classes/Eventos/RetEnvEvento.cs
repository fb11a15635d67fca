/*
 * Maps the reply to an event submission, with root retEnvEvento in the NF-e namespace, and names
 * the files the reply is stored under. XmlSerializer fills the envelope fields and one nested
 * RetEvento, whose InfEventoRet holds the per-event outcome. ObterNomeDoArquivo and
 * ObterNomeDoArquivoDeErro share one naming scheme and differ only in the .xml or .err extension.
 */
using System;
using System.Net.Security;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos
{
    using System.Globalization;

    [Serializable]
    [XmlRoot(ElementName = "retEnvEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetEnvEvento
    {
        public string ObterNomeDoArquivo(int tipoEvento, string chaveNfe, int nSeqEvento)
        {
            // The codes match the tpEvento setter in InfEventoEnv: 110110 CCe, 110111
            // cancellation, 110112 cancellation by substitution, 110750 ECONF and 110751 ECONF
            // cancellation. Any other code, the manifestation ones included, falls to the manif
            // name. For example, 110111 with key K gives "110111_K-ret-env-canc.xml".
            switch (tipoEvento)
            {
                case 110110:
                    return string.Format("{0}_{1}-ret-env-cce.xml", tipoEvento, chaveNfe);
                case 110111:
                    return string.Format("{0}_{1}-ret-env-canc.xml", tipoEvento, chaveNfe);
                case 110112:
                    return string.Format("{0}_{1}-ret-env-canc-subs.xml", tipoEvento, chaveNfe);
                case 110750:
                    // Only the two ECONF codes put nSeqEvento in the name, so replies for
                    // different sequence numbers of the same key get separate files. For every
                    // other code the argument is ignored, and a later reply with the same key and
                    // type gets the same name.
                    return string.Format("{0}_{1}_{2}-ret-env-econf.xml", tipoEvento, chaveNfe, nSeqEvento);
                case 110751:
                    return string.Format("{0}_{1}_{2}-ret-env-canc-econf.xml", tipoEvento, chaveNfe, nSeqEvento);
                default:
                    return string.Format("{0}_{1}-ret-env-manif.xml", tipoEvento, chaveNfe);
            }
        }

        public string ObterNomeDoArquivoDeErro(int tipoEvento, string chaveNfe, int nSeqEvento)
        {
            // Uses the same cases and name stems as ObterNomeDoArquivo, and only the extension
            // changes; for example, 110110 with key K gives "110110_K-ret-env-cce.err".
            switch (tipoEvento)
            {
                case 110110:
                    return string.Format("{0}_{1}-ret-env-cce.err", tipoEvento, chaveNfe);
                case 110111:
                    return string.Format("{0}_{1}-ret-env-canc.err", tipoEvento, chaveNfe);
                case 110112:
                    return string.Format("{0}_{1}-ret-env-canc-subs.err", tipoEvento, chaveNfe);
                case 110750:
                    return string.Format("{0}_{1}_{2}-ret-env-econf.err", tipoEvento, chaveNfe, nSeqEvento);
                case 110751:
                    return string.Format("{0}_{1}_{2}-ret-env-canc-econf.err", tipoEvento, chaveNfe, nSeqEvento);
                default:
                    return string.Format("{0}_{1}-ret-env-manif.err", tipoEvento, chaveNfe);
            }
        }

        /// <summary>
        /// Versão do leiaute.
        /// </summary>
        [XmlIgnore]
        public double Versao { get; set; }

        /// <summary>
        /// Versão do leiaute.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            // Formats with the invariant culture regardless of the machine's locale, so 1.0 is
            // written "1.00". If no versao was read, the default 0 writes "0.00".
            get => this.Versao.ToString("F2", CultureInfo.InvariantCulture);

            set => this.Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }
        [XmlElement(ElementName = "idLote")]
        public string idLote { get; set; }
        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }
        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }
        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }
        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }
        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }
        [XmlElement(ElementName = "retEvento")]
        public RetEvento retEvento { get; set; }
    }
}
