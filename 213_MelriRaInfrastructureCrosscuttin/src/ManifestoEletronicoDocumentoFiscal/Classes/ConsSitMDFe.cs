/*
 * Builds the consSitMDFe request, which asks for the current status of one MDF-e by its access
 * key. Version 3.00 and the service text "CONSULTAR" are preset in the parameterless constructor.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "consSitMDFe")]
    public class ConsSitMDFe : AtributoVersao
    {
        public ConsSitMDFe()
        {
            Versao = 3.00;
            xServ = "CONSULTAR";
        }

        /// <summary>
        /// Chains to the parameterless constructor so version and xServ are in place, then records
        /// the environment as an integer and the access key.
        /// </summary>
        public ConsSitMDFe(TipoAmbiente tipoAmbiente, string chaveAcessoMDFe) : this()
        {
            tpAmb = (int) tipoAmbiente;
            chMDFe = chaveAcessoMDFe;
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }

        [XmlElement(ElementName = "chMDFe")]
        public string chMDFe { get; set; }
    }
}
