/*
 * XML root type for the reply to a pending-items query. It carries a status code and description,
 * an IE, and nested ReducoesZ and Estoques sections, and converts to and from text through
 * HelperXml.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    [Serializable()]
    [XmlRoot("RespostaConsultarPendenciasContribuinte")]
    public class RespostaConsultarPendenciasContribuinte : RespostaConsulta
    {
        #region Properties

        [Display(AutoGenerateField = false)]
        public int SituacaoOperacaoCodigo { get; set; }
        [Editable(false)]
        [Display(Name = "Descrição")]
        public string SituacaoOperacaoDescricao { get; set; }
        [Display(AutoGenerateField = false)]
        public string IE { get; set; }

        [Display(AutoGenerateField = false)]
        [XmlElement("ReducoesZ")]
        public RespostaReducaoZ RespostaReducaoZ { get; set; }
        /// <summary>
        /// This attribute still applies to the property below despite the blank line, so Estoques
        /// is hidden from generated UI.
        /// </summary>
        [Display(AutoGenerateField = false)]

        [XmlElement("Estoques")]
        public RespostaEstoques RespostaEstoques { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Serializes this whole object graph, nested sections included, by handing it to
        /// HelperXml.GerarArquivo.
        /// </summary>
        public override string ToText()
        {
            return HelperXml.GerarArquivo(this);
        }

        /// <summary>
        /// Ignores this instance and returns a newly parsed object; the as cast yields null if the
        /// helper returns some other type.
        /// </summary>
        public RespostaConsultarPendenciasContribuinte ToClass(string xml)
        {
            return HelperXml.StringXmlToObject(xml, typeof(RespostaConsultarPendenciasContribuinte)) as RespostaConsultarPendenciasContribuinte;
        }
        #endregion
    }
}
