/*
 * Maps the retConsStatServMDFe service-status response. It adds tMed, a return timestamp and xObs
 * to the shared return fields, and builds an error-file name from a timestamp string.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(ElementName = "retConsStatServMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class RetConsStatServMDFe : RetornoAtributoVersao
    {
        [XmlElement(ElementName = "tMed")]
        public int tMed { get; set; }

        [XmlIgnore]
        public DateTime dhRetorno { get; set; }

        /// <summary>
        /// Follows the same pattern as InfRec: MinValue serializes as null and is omitted, other
        /// values are written as date and time without offset, and incoming text goes through
        /// FormatarDataHora.
        /// </summary>
        [XmlElement(ElementName = "dhRetorno")]
        public string stringDhRetorno
        {
            get => dhRetorno == DateTime.MinValue ? null : $"{dhRetorno:yyyy-MM-dd}T{dhRetorno:HH:mm:ss}";
            set => dhRetorno = FormatoDataHora.FormatarDataHora(value);
        }

        [XmlElement(ElementName = "xObs")]
        public string xObs { get; set; }

        public string ObterNomeDoArquivoDeErro(string dataHora)
        {
            return $"{dataHora}-sta.err";
        }
    }
}
