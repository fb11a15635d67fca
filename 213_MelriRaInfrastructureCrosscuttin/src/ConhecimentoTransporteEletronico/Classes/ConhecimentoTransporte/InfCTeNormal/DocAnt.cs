/*
 * Groups the issuers of earlier documents. Each one is written as a repeated emiDocAnt element
 * directly under this node, with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.DocAnteriores;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal 
{
    public class DocAnt
    {
        [XmlElement(ElementName = "emiDocAnt")]
        public List<EmiDocAnt> EmitenteDocumentoAnterior { get; set; }

        public static DocAnt Criar()
        {
            return new DocAnt();
        }

        public DocAnt ComEmitenteDocumentoAnterior(List<EmiDocAnt> emitenteDocumentoAnterior)
        {
            // Replaces the list rather than appending to it; a null list leaves no emiDocAnt
            // elements in the output.
            EmitenteDocumentoAnterior = emitenteDocumentoAnterior;
            return this;
        }
    }
}
