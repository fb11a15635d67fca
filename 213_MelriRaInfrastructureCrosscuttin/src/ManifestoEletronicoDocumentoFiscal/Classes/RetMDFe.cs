/*
 * Maps the retMDFe response carrying a protocol and exposes it as IStatusMotivo. Its error-file
 * name has the same "{idLote}-rec.err" shape that RetEnviMDFe builds.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(ElementName = "retMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class RetMDFe : RetornoAtributoVersao, IStatusMotivo
    {
        [XmlElement(ElementName = "protMDFe")]
        public ProtMDFe ProtMDFe { get; set; }

        public string ObterNomeDoArquivoDeErro(string idLote)
        {
            return $"{idLote}-rec.err";
        }
    }
}
