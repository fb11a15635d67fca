/*
 * Maps the retEnviMDFe response to a batch submission, whose infRec holds the receipt number, and
 * builds an error-file name.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(ElementName = "retEnviMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class RetEnviMDFe : RetornoAtributoVersao
    {
        [XmlElement(ElementName = "infRec")]
        public InfRec InfRec { get; set; }

        /// <summary>
        /// A batch id of "7" gives "7-rec.err".
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string idLote)
        {
            return $"{idLote}-rec.err";
        }
    }
}
