/*
 * Maps the retConsSitMDFe status response: the shared return fields, the document's protocol and
 * any processed events, each read in the MDF-e namespace.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(ElementName = "retConsSitMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class RetConsSitMDFe : RetornoAtributoVersao
    {
        [XmlElement(ElementName = "protMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        public ProtMDFe ProtMDFe { get; set; }

        [XmlElement(ElementName = "procEventoMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        public List<ProcEventoMDFe> procEventoMDFe { get; set; }

        /// <summary>
        /// A key "K" gives "K-sti.err"; the key is used as it stands.
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string chaveMDFe) => $"{chaveMDFe}-sti.err";
    }
}
