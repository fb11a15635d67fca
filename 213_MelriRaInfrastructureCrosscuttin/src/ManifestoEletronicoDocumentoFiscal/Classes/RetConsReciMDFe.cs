/*
 * Maps the retConsReciMDFe response to a receipt query, which carries the resulting protocol, and
 * derives an error-file name from the receipt.
 */
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "retConsReciMDFe")]
    public class RetConsReciMDFe : RetornoAtributoVersao
    {
        [XmlElement(ElementName = "protMDFe")]
        public ProtMDFe ProtMDFe { get; set; }

        /// <summary>
        /// numeroRecibo must not be null, because ToString is called on it before
        /// HelperString.RemoveCaracteresAlfanumerico. The suffix "-pro-rec.err" is then appended.
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string numeroRecibo)
        {
            return $"{HelperString.RemoveCaracteresAlfanumerico(numeroRecibo.ToString(CultureInfo.InvariantCulture))}-pro-rec.err";
        }
    }
}
