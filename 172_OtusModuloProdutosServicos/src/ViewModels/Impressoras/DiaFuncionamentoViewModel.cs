/*
 * Presents one weekday's opening hours for editing. ProjectedAsViewModel turns the DTO's day and
 * time strings into a title-cased Portuguese day name and two DateTime values, and ObterDto writes
 * the edited times back into the DTO as "hh:mm" strings. A time of exactly midnight counts as
 * unset everywhere, and that rule drives Configurado and Incompleto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Globalization;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Impressoras
{
    public class DiaFuncionamentoViewModel : ViewModelDtoBase<DiaFuncionamentoDto>
    {
        public DiaFuncionamentoViewModel(DiaFuncionamentoDto dto)
            : base(dto)
        {

        }

        public DateTime Abertura
        {
            get { return GetProperty(() => Abertura); }
            set { SetProperty(() => Abertura, value); }
        }

        public DateTime Fechamento
        {
            get { return GetProperty(() => Fechamento); }
            set { SetProperty(() => Fechamento, value); }
        }

        public string DiaSemana
        {
            get { return GetProperty(() => DiaSemana); }
            set { SetProperty(() => DiaSemana, value); }
        }

        public bool Configurado
        {
            // True when at least one of the two times is set. The parent drops rows that fail this
            // when it saves.
            get { return Abertura.TimeOfDay != TimeSpan.Zero || Fechamento.TimeOfDay != TimeSpan.Zero; }
        }

        public bool Incompleto
        {
            // XOR, so it is true only when exactly one time is set, for example Abertura 08:00
            // with Fechamento 00:00.
            get { return (Abertura.TimeOfDay != TimeSpan.Zero) ^ (Fechamento.TimeOfDay != TimeSpan.Zero); }
        }


        public override void ProjectedAsViewModel()
        {
            CultureInfo ptBr = new CultureInfo("pt-Br");

            // For DayOfWeek.Monday, GetDayName gives "segunda-feira" and ToTitleCase turns it into
            // "Segunda-Feira".
            DiaSemana = ptBr.TextInfo.ToTitleCase(ptBr.DateTimeFormat.GetDayName(Dto.DiaSemana));
            // "08:30" parses to 8:30 and becomes 08:30 on DateTime.MinValue's date. Null or
            // unparsable text becomes DateTime.MinValue, which reads as unset.
            Abertura = HoraDateTime(MorfarHora(Dto.Abertura));
            Fechamento = HoraDateTime(MorfarHora(Dto.Fechamento));
        }

        public DiaFuncionamentoDto ObterDto()
        {
            // Only the time of day is stored: 8:30 is written as "08:30", and midnight as an empty
            // string.
            Dto.Abertura = FormatarHora(Abertura.TimeOfDay);
            Dto.Fechamento = FormatarHora(Fechamento.TimeOfDay);

            return Dto;
        }

        /// <summary>
        /// The date part is always DateTime.MinValue's, so only TimeOfDay carries meaning, and any
        /// days in the TimeSpan are dropped.
        /// </summary>
        private DateTime HoraDateTime(TimeSpan timeSpan)
        {
            if (timeSpan != TimeSpan.Zero)
            {
                return new DateTime(DateTime.MinValue.Year,
                                    DateTime.MinValue.Month,
                                    DateTime.MinValue.Day,
                                    timeSpan.Hours,
                                    timeSpan.Minutes,
                                    timeSpan.Seconds);
            }

            return DateTime.MinValue;
        }

        private static TimeSpan MorfarHora(string hora)
        {
            TimeSpan timeSpan;

            if (!TimeSpan.TryParse(hora, out timeSpan))
            {
                return TimeSpan.Zero;
            }

            return timeSpan;
        }

        private static string FormatarHora(TimeSpan hora)
        {
            return hora != TimeSpan.Zero ? hora.ToString("hh\\:mm") : string.Empty;
        }
    }
}
