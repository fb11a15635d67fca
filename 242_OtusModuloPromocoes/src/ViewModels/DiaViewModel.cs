/*
 * Holds one weekday's promotion window for editing: whether the day is selected, and its start and
 * end times. A null DTO means the day is not part of the promotion, which gives an unselected row
 * spanning today from 00:00:00 to 23:59:59.
 */
using System;
using System.Globalization;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using DevExpress.Mvvm;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class DiaViewModel : BindableBase
    {
        private readonly CultureInfo cultureInfo = CultureInfo.GetCultureInfo("pt-BR");

        public DiaViewModel(DayOfWeek dayOfWeek, DiaPromocaoDto dto)
        {
            DayOfWeek = dayOfWeek;
            HoraVigenciaInicial = dto?.HoraVigenciaInicial??new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0,0,0);
            HoraVigenciaFinal = dto?.HoraVigenciaFinal ?? new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59 ,59);
            // Selection depends only on whether a DTO was supplied, not on its times.
            Selecionado = HelperObject.IsNotNull(dto);
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public DayOfWeek DayOfWeek
        {
            get { return GetProperty(() => DayOfWeek); }
            set { SetProperty(() => DayOfWeek, value); }
        }

        public DateTime HoraVigenciaInicial
        {
            get { return GetProperty(() => HoraVigenciaInicial); }
            set { SetProperty(() => HoraVigenciaInicial, value); }
        }

        public DateTime HoraVigenciaFinal
        {
            get { return GetProperty(() => HoraVigenciaFinal); }
            set { SetProperty(() => HoraVigenciaFinal, value); }
        }

        public DiaPromocaoDto ObterDto()
        {
            // Selecionado is not carried over, because the caller filters for selected rows before
            // calling this.
            return new DiaPromocaoDto {Dia = DayOfWeek, HoraVigenciaFinal = HoraVigenciaFinal , HoraVigenciaInicial = HoraVigenciaInicial};
        }

        public string Dia => ToString();

        public override string ToString()
        {
            // DayNames is indexed with Sunday as 0, matching the DayOfWeek values, so Monday (1)
            // gives the pt-BR name for Monday.
            var diaSemana = (int)DayOfWeek;
            return cultureInfo.DateTimeFormat.DayNames[diaSemana];
        }
    }
}
