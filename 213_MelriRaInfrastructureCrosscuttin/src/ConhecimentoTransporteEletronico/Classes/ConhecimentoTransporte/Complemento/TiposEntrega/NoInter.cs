/*
 * The noInter choice of Entrega.Hora: a start time and an end time, written as hIni and hFim, with
 * TipoHorario fixed by the constructor.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega
{
    public class NoInter : ComHoraBase
    {
        public NoInter()
        {
            // This is set in the constructor, so every instance, including one built by the XML
            // reader, starts at 4 unless a tpHor element in the input overrides it.
            this.TipoHorario = 4;
        }

        [XmlIgnore]
        public TimeSpan HoraInicio { get; set; }

        [XmlElement(ElementName = "hIni")]
        public string stringHIni
        {
            // Same rule as ComHora: only TimeSpan.MinValue is left out, and any other value prints
            // as hh:mm:ss.
            get => HoraInicio == TimeSpan.MinValue ? null : HoraInicio.ToString("hh\\:mm\\:ss");
            set => HoraInicio = value.FormatarHora();
        }

        [XmlIgnore]
        public TimeSpan HoraFim { get; set; }

        [XmlElement(ElementName = "hFim")]
        public string stringHFim
        {
            get => HoraFim == TimeSpan.MinValue ? null : HoraFim.ToString("hh\\:mm\\:ss");
            set => HoraFim = value.FormatarHora();
        }

        public static NoInter Criar()
        {
            return new NoInter();
        }

        public NoInter ComHoraInicio(TimeSpan horaInicio)
        {
            this.HoraInicio = horaInicio;
            return this;
        }

        public NoInter ComHoraFim(TimeSpan horaFim)
        {
            this.HoraFim = horaFim;
            return this;
        }
    }
}
