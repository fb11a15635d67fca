/*
 * Lists the documents in a container, those identified by series and number as infNF and keyed
 * ones as infNFe. Each is written as a repeated element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.InfModals.Aquaviarios
{
    public class InfDocAquav 
    {
        [XmlElement(ElementName = "infNF")]
        public List<InfNFAquav> infNF { get; set; }

        [XmlElement(ElementName = "infNFe")]
        public List<InfNFeAquav> infNFe { get; set; }
    }
}
