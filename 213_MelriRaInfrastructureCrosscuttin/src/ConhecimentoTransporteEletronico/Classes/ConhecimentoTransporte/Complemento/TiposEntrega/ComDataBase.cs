/*
 * Abstract base of the date choices; every subclass carries TipoPeriodo, which is serialized as
 * tpPer.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega
{
    /// <summary>Preenche o campo TIPO PERÍODO (tpPer)</summary>
    public abstract class ComDataBase
    {
        [XmlElement(ElementName = "tpPer")]
        public int TipoPeriodo { get; set; }
    }
}
