/*
 * Maps the retCTe response, which adds a protCTe element to the shared return fields.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [XmlRoot(ElementName = "retCTe", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class RetCTe : RetornoAtributoVersao, IStatusMotivo
    {
        [XmlElement(ElementName = "protCTe")]
        public ProtCTe ProtCTe { get; set; }

        /// <summary>
        /// Gives the name of the error file for a batch id; for example, id 123 gives
        /// "123-rec.err".
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string idLote)
        {
            return string.Format("{0}-rec.err", idLote);
        }
    }
}
