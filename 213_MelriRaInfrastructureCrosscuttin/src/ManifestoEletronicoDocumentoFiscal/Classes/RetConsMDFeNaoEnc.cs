/*
 * Maps the retConsMDFeNaoEnc response, adding the list of still-open MDF-e entries to the shared
 * return fields. It also builds an error-file name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "retConsMDFeNaoEnc")]
    public class RetConsMDFeNaoEnc : RetornoAtributoVersao
    {
        [XmlElement(ElementName = "infMDFe")]
        public List<InfMDFeNaoEnc> InfMDFe { get; set; }

        /// <summary>
        /// For cnpj "111" and dataHora "222", the name is "111-222-nao-enc.err".
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string cnpj, string dataHora)
        {
            return $"{cnpj}-{dataHora}-nao-enc.err";
        }
    }
}
