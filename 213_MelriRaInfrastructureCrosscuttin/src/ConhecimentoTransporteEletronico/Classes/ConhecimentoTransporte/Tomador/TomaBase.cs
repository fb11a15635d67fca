/*
 * Shared root of the payer blocks. Toma is the serialized toma number, and Tipo reads it back as a
 * TipoTomador without being serialized itself.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador
{
    public abstract class TomaBase
    {
        [XmlElement(ElementName = "toma")]
        public int Toma { get; set; }

        [XmlIgnore]
        public TipoTomador Tipo => (TipoTomador)Toma;
    }
}
