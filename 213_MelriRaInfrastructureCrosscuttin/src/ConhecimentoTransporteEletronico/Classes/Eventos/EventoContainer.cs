/*
 * Abstract base of the event payloads, supplying descEvento. The KnownType list serves
 * DataContractSerializer; XmlSerializer instead relies on the element mappings declared on
 * DetEvento.EventoContainer.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [KnownType(typeof(EvCancPrestDesacordo))]
    [KnownType(typeof(EvPrestDesacordo))]
    [KnownType(typeof(EvCancCTe))]
    [KnownType(typeof(EvCCeCTe))]
    public abstract class EventoContainer
    {
        [XmlElement(ElementName = "descEvento")]
        public string descEvento { get; set; }
    }
}
