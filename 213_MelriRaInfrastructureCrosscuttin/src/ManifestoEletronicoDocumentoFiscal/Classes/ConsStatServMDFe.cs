/*
 * Builds the consStatServMDFe request, which checks whether the MDF-e service is available. It
 * carries only version, environment and the fixed service text "STATUS".
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [Serializable]
    [XmlRoot(ElementName = "consStatServMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class ConsStatServMDFe : AtributoVersao
    {
        public ConsStatServMDFe()
        {
            Versao = 3.00;
            xServ = "STATUS";
        }

        /// <summary>
        /// Only the environment varies; it is stored as the enum's integer value after the defaults
        /// are set.
        /// </summary>
        public ConsStatServMDFe(TipoAmbiente tipo) : this()
        {
            tpAmb = (int) tipo;
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }
    }
}
