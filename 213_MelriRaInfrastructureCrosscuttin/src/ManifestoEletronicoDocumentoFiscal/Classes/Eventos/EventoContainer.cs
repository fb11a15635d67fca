/*
 * Abstract base of the four event payloads, holding the shared descEvento element; the KnownType
 * attributes list those subclasses for data-contract serialization of the base type.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [KnownType(typeof (EvCancMDFe))]
    [KnownType(typeof (EvEncMDFe))]
    [KnownType(typeof (EvIncCondutorMDFe))]
    [KnownType(typeof (EvPagtoOperMDFe))]
    public abstract class EventoContainer
    {
        [XmlElement(ElementName = "descEvento")]
        public string descEvento { get; set; }
    }
}
