/*
 * Turns a promotion's weekday schedule into seven editable day rows, one per weekday, and writes
 * the chosen rows back into a promotion DTO. The constructor pairs each weekday with its entry
 * from the DTO, and ObterDto keeps only the rows that are selected.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class DiaSemanaViewModel : TipoPromocaoViewModel
    {
        public DiaSemanaViewModel(PromocaoDto promocaoDto):base("Dia da semana")
        {
            DiasPromocao = new Lista<DiaViewModel>();
            // Rows are added from Sunday to Saturday. A weekday missing from DiasSemana yields a
            // null DTO, which DiaViewModel turns into an unselected full-day row. If a weekday
            // appears twice, only the first entry is used.
            DiasPromocao.Adicionar(new DiaViewModel(DayOfWeek.Sunday, promocaoDto.DiasSemana.FirstOrDefault(diaSemana => diaSemana.Dia == DayOfWeek.Sunday)));
            DiasPromocao.Adicionar(new DiaViewModel(DayOfWeek.Monday, promocaoDto.DiasSemana.FirstOrDefault(diaSemana => diaSemana.Dia == DayOfWeek.Monday)));
            DiasPromocao.Adicionar(new DiaViewModel(DayOfWeek.Tuesday, promocaoDto.DiasSemana.FirstOrDefault(diaSemana => diaSemana.Dia == DayOfWeek.Tuesday)));
            DiasPromocao.Adicionar(new DiaViewModel(DayOfWeek.Wednesday, promocaoDto.DiasSemana.FirstOrDefault(diaSemana => diaSemana.Dia == DayOfWeek.Wednesday)));
            DiasPromocao.Adicionar(new DiaViewModel(DayOfWeek.Thursday, promocaoDto.DiasSemana.FirstOrDefault(diaSemana => diaSemana.Dia == DayOfWeek.Thursday)));
            DiasPromocao.Adicionar(new DiaViewModel(DayOfWeek.Friday, promocaoDto.DiasSemana.FirstOrDefault(diaSemana => diaSemana.Dia == DayOfWeek.Friday)));
            DiasPromocao.Adicionar(new DiaViewModel(DayOfWeek.Saturday, promocaoDto.DiasSemana.FirstOrDefault(diaSemana => diaSemana.Dia == DayOfWeek.Saturday)));
        }

        public Lista<DiaViewModel> DiasPromocao
        {
            get { return GetProperty(() => DiasPromocao); }
            set { SetProperty(() => DiasPromocao, value); }
        }

        public override PromocaoDto ObterDto(PromocaoDto promocaoDto)
        {
            // The query is deferred, so Selecionado is read whenever DiasSemana is enumerated, not
            // at this point.
            promocaoDto.DiasSemana = DiasPromocao.Itens
                                        .Where(diaPromocao => diaPromocao.Selecionado)
                                        .Select(diaPromocao => diaPromocao.ObterDto());
            return promocaoDto;
        }
    }
}
