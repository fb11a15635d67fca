/*
 * Reply to the status query. It adds tMed, the reply time dhRetorno and xObs to the members
 * inherited from RetornoAtributoVersao.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [XmlRoot(ElementName = "retConsStatServCte", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class RetConsStatServCte : RetornoAtributoVersao
    {
        [XmlElement(ElementName = "tMed")]
        public int tMed { get; set; }

        [XmlIgnore]
        public DateTime dhRetorno { get; set; }

        /// <summary>
        /// Unlike the event classes, this writes no UTC offset, only yyyy-MM-ddTHH:mm:ss, and
        /// DateTime.MinValue writes nothing. Reading goes through FormatoDataHora.FormatarDataHora
        /// with '-', 'T' and ':'.
        /// </summary>
        [XmlElement(ElementName = "dhRetorno")]
        public string stringDhRetorno
        {
            get
            {
                return dhRetorno != DateTime.MinValue
                    ? string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}", dhRetorno, dhRetorno)
                    : null;
            }
            set { dhRetorno = DFe.Util.FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        [XmlElement(ElementName = "xObs")]
        public string xObs { get; set; }

        /// <summary>
        /// dataHora is inserted unchanged before "-sta.err", so the caller controls its format.
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string dataHora)
        {
            return String.Format("{0}-sta.err", dataHora);
        }
    }
}
