/*
 * Pairs one date choice with one time choice, both set fluently through Criar, ComData and
 * ComHora.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento
{
    public class Entrega
    {
        /// <summary>
        /// The XML element name follows the runtime type: SemData becomes semData, ComData becomes
        /// comData and NoPeriodo becomes noPeriodo. Reading maps each name back to the same type.
        /// </summary>
        [XmlElement("semData", typeof(SemData))]
        [XmlElement("comData", typeof(ComData))]
        [XmlElement("noPeriodo", typeof(NoPeriodo))]
        public ComDataBase Data { get; set; }

        /// <summary>
        /// Times use the same scheme, with the element names semHora, comHora and noInter.
        /// </summary>
        [XmlElement("semHora", typeof(SemHora))]
        [XmlElement("comHora", typeof(ComHora))]
        [XmlElement("noInter", typeof(NoInter))]
        public ComHoraBase Hora { get; set; }

        public static Entrega Criar()
        {
            return new Entrega();
        }

        public Entrega ComData(ComDataBase data)
        {
            this.Data = data;
            return this;
        }

        public Entrega ComHora(ComHoraBase hora)
        {
            this.Hora = hora;
            return this;
        }
    }
}
