/*
 * Builds the consMDFeNaoEnc request, which lists the MDF-e documents not yet closed for a CNPJ.
 * The parameterless constructor, which the XML serializer also uses, presets version 3.00 and the
 * service text.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "consMDFeNaoEnc")]
    public class ConsMDFeNaoEnc : AtributoVersao
    {
        public ConsMDFeNaoEnc()
        {
            Versao = 3.00;
            xServ = "CONSULTAR NÃO ENCERRADOS";
        }

        /// <summary>
        /// Runs the parameterless constructor first, so version and xServ are already set, then
        /// stores the enum's integer value in tpAmb.
        /// </summary>
        public ConsMDFeNaoEnc(TipoAmbiente tipo, string cnpj) : this()
        {
            tpAmb = (int) tipo;
            Cnpj = cnpj;
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }

        [XmlElement(ElementName = "CNPJ")]
        public string Cnpj { get; set; }
    }
}
