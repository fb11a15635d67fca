/*
 * Shows one weekday's sending window. ProjectedAsViewModel turns the stored day and time strings
 * into a title-cased Portuguese day name and DateTime values for time editors. ObterDto writes the
 * edits back into the same Dto instance as hour-and-minute strings.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Globalization;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class HorarioEnvioDiaViewModel : ViewModelDtoBase<HorarioEnvioDiaDto>
    {
        #region Construtor

        public HorarioEnvioDiaViewModel(HorarioEnvioDiaDto dto) : base(dto) { }

        #endregion Construtor

        #region Propriedades

        public string DiaSemana { get => GetProperty(() => DiaSemana); set => SetProperty(() => DiaSemana, value); }

        public bool Habilitado { get => GetProperty(() => Habilitado); set => SetProperty(() => Habilitado, value); }

        public DateTime HoraInicio { get => GetProperty(() => HoraInicio); set => SetProperty(() => HoraInicio, value); }

        public DateTime HoraFim { get => GetProperty(() => HoraFim); set => SetProperty(() => HoraFim, value); }

        #endregion Propriedades

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            // The day name comes from the pt-Br culture and is then title-cased by that culture's
            // TextInfo.
            var cultura = new CultureInfo("pt-Br");
            DiaSemana = cultura.TextInfo.ToTitleCase(cultura.DateTimeFormat.GetDayName(Dto.DiaSemana));
            Habilitado = Dto.Habilitado;
            // Text that TimeSpan cannot parse becomes midnight rather than an error.
            HoraInicio = HoraDateTime(MorfarHora(Dto.HoraInicio));
            HoraFim = HoraDateTime(MorfarHora(Dto.HoraFim));
        }

        /// <summary>
        /// Mutates and returns the wrapped Dto; DiaSemana is never written back.
        /// </summary>
        public HorarioEnvioDiaDto ObterDto()
        {
            Dto.Habilitado = Habilitado;
            Dto.HoraInicio = FormatarHora(HoraInicio.TimeOfDay);
            Dto.HoraFim = FormatarHora(HoraFim.TimeOfDay);
            return Dto;
        }

        /// <summary>
        /// The date is fixed at DateTime.MinValue so only the time of day matters; a TimeSpan's
        /// Days part is dropped, e.g. "1.02:30" yields 02:30.
        /// </summary>
        private static DateTime HoraDateTime(TimeSpan timeSpan)
        {
            var data = DateTime.MinValue;
            return new DateTime(data.Year, data.Month, data.Day, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        }

        private static TimeSpan MorfarHora(string hora)
        {
            if (!TimeSpan.TryParse(hora, out var tempoEnvio))
            {
                return TimeSpan.Zero;
            }
            return tempoEnvio;
        }

        /// <summary>
        /// Keeps hours and minutes only, e.g. 08:30:45 becomes "08:30".
        /// </summary>
        private static string FormatarHora(TimeSpan hora) => hora.ToString(@"hh\:mm");

        #endregion Métodos
    }
}
