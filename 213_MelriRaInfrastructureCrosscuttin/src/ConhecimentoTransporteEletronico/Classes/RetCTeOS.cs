/*
 * Maps the retCTeOS response, which adds a protCTe element to the shared return fields.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [XmlRoot(ElementName = "retCTeOS", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class RetCTeOS: RetornoAtributoVersao, IStatusMotivo
    {
        [XmlElement(ElementName = "protCTe")]
        public ProtCTe ProtCTe { get; set; }

        /// <summary>
        /// Uses the same "-rec.err" pattern as RetCTe, so both responses name their error files by
        /// batch id.
        /// </summary>
        public string ObterNomeDoArquivoDeErro(string idLote)
        {
            return string.Format("{0}-rec.err", idLote);
        }
    }
}
