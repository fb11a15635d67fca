/*
 * Abstract base of the time choices; every subclass carries TipoHorario, which is serialized as
 * tpHor.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega
{
    /// <summary>Preenche o campo TIPO HORÁRIO (tpHor)</summary>
    public abstract class ComHoraBase
    {
        [XmlElement(ElementName = "tpHor")]
        public int TipoHorario { get; set; }
    }
}
