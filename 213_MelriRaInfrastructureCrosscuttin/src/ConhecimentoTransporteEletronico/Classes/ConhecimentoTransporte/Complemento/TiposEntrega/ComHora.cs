/*
 * The comHora choice of Entrega.Hora. It keeps HoraProgramada as a TimeSpan, exposes it as hProg
 * text, and takes TipoHorario from ComTipoHorario.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega
{
    public class ComHora : ComHoraBase
    {
        [XmlIgnore]
        public TimeSpan HoraProgramada { get; set; }

        [XmlElement(ElementName = "hProg")]
        public string stringHProg
        {
            // Only TimeSpan.MinValue gives null. Any other value, zero included, prints as
            // hh:mm:ss with whole days dropped, so 26 hours becomes 02:00:00. Reading parses the
            // text through FormatarHora.
            get => HoraProgramada == TimeSpan.MinValue ? null : HoraProgramada.ToString("hh\\:mm\\:ss");
            set => HoraProgramada = value.FormatarHora();
        }

        public static ComHora Criar()
        {
            return new ComHora();
        }

        public ComHora ComHoraProgramada(TimeSpan horaProgramada)
        {
            this.HoraProgramada = horaProgramada;
            return this;
        }

        /// <summary>Informar "0" – Sem hora definida 1" – Hora prevista - UTC "2" - Hora programada "3" - Após hora programada</summary>
        public ComHora ComTipoHorario(int tipoHorario)
        {
            this.TipoHorario = tipoHorario;
            return this;
        }
    }
}
