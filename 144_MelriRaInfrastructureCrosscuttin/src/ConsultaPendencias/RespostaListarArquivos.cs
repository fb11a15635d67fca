/*
 * XML root type for the reply listing files. It carries a status, an IE and an Arquivos section
 * whose items appear as repeated Arquivo elements, and converts to and from text through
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
    [XmlRoot("RespostaListarArquivos")]
    public class RespostaListarArquivos : RespostaConsulta
    {
        #region Constructors

        #endregion

        #region Properties

        [Display(AutoGenerateField = false)]
        public int SituacaoOperacaoCodigo { get; set; }
        [Editable(false)]
        [Display(Name = "Descrição")]
        public string SituacaoOperacaoDescricao { get; set; }
        [Display(AutoGenerateField = false)]
        public string IE { get; set; }

        /// <summary>
        /// Maps to the Arquivos element; its items are written as repeated Arquivo children inside
        /// it.
        /// </summary>
        [Display(AutoGenerateField = false)]
        [XmlElement("Arquivos")]
        public RespostaArquivos RespostaArquivos { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Serializes this object under the RespostaListarArquivos root by handing it to
        /// HelperXml.GerarArquivo.
        /// </summary>
        public override string ToText()
        {
            return HelperXml.GerarArquivo(this);
        }

        /// <summary>
        /// Does not use this instance; it returns a new object parsed from xml, or null if the
        /// parsed result is not this type.
        /// </summary>
        public RespostaListarArquivos ToClass(string xml)
        {
            return HelperXml.StringXmlToObject(xml, typeof (RespostaListarArquivos)) as RespostaListarArquivos;
        }
        #endregion
    }
}
