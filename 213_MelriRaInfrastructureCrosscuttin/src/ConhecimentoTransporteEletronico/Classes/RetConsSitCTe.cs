/*
 * Maps the retConsSitCTe response to a status query: an optional protocol and any procEventoCTe
 * elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [XmlRoot(ElementName = "retConsSitCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class RetConsSitCTe : RetornoAtributoVersao
    {
        [XmlElement(ElementName = "protCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public ProtCTe ProtCTe { get; set; }

        /// <summary>
        /// Each procEventoCTe element in the response becomes one entry in this list.
        /// </summary>
        [XmlElement(ElementName = "procEventoCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
        public List<ProcEventoCTe> procEventoCTe { get; set; }

        /// <summary>
        /// The suffix "-sti.err" keeps status-query errors apart from the "-rec.err" files; key K
        /// gives "K-sti.err".
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string chaveCTe)
        {
            return string.Format("{0}-sti.err", chaveCTe);
        }
    }
}
