/*
 * Edits the price periods of a room grouping as a list/detail pair: a list view model shows the
 * periods and a detail form edits one. Saving checks the edited period for overlap with the other
 * periods and asks before keeping an overlap. AtualizarDto hands the period collection back to the
 * grouping DTO.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class PeriodoPrecoViewModel : ViewModelDetalheBase<PeriodoPrecoQuartoDto, PeriodoPrecoListaManutencaoViewModel, PeriodoPrecoFichaManutencaoViewModel>
    {
        /// <summary>
        /// A null dtos argument is turned into an empty list by ToListEmptyWhenNull before it
        /// reaches the base.
        /// </summary>
        public PeriodoPrecoViewModel(IEnumerable<PeriodoPrecoQuartoDto> dtos) : base(dtos.ToListEmptyWhenNull<PeriodoPrecoQuartoDto>())
        {
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        protected override void Gravar()
        {
            // The edited period is compared with every other period except the one with its own
            // Id, so re-saving an unchanged period does not conflict with itself; the yes/no
            // dialog appears only when an overlap is found, and only Yes lets the save go on.
            if (ListaDetalheViewModel.Dtos.Where(x => x.Id != FichaDetalheViewModel.Dto.Id).Any(x => VerificarPeriodoCadastrado(x.DataHoraVigenciaInicial, x.DataHoraVigenciaFinal, FichaDetalheViewModel.DataHoraVigenciaInicial, FichaDetalheViewModel.DataHoraVigenciaFinal))
             && DialogoFactory.MostrarDialogoSimNao("Esse período já consta na lista. Deseja continuar?", false)
               != MessageBoxResult.Yes)
            {
                return; 
            }

            base.Gravar();
        }

        protected override bool PodeGravar()
        {
            // Saving also needs at least one price per guest count in the detail form.
            return base.PodeGravar()
                && FichaDetalheViewModel.PrecosPorQuantidadeHospede.Itens.Any();
        }

        /// <summary>
        /// Day 10–20 against 15–25 overlaps (first test); 10–20 against 10–20 overlaps (second
        /// test); 10–20 against 20–30 does not, since periods that only touch at an end are not
        /// flagged.
        /// </summary>
        public static bool VerificarPeriodoCadastrado(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada, DateTime dataInicialNova, DateTime dataFinalNova)
        {
            if ((dataInicialCadastrada < dataInicialNova && dataInicialNova < dataFinalCadastrada)
            || (dataInicialCadastrada < dataFinalNova && dataFinalNova <= dataFinalCadastrada)
            || (dataInicialNova < dataInicialCadastrada && dataFinalNova > dataFinalCadastrada)
            || (dataInicialCadastrada < dataFinalNova && dataInicialNova < dataFinalCadastrada))
                return true;
            return false;
        }

        public override void ProjectedAsViewModel()
        {
            // The list view model is built from the Dto collection, projected, and then announced
            // so bindings pick up the new instance.
            ListaDetalheViewModel = Activator.CreateInstance(typeof(PeriodoPrecoListaManutencaoViewModel), Dto) as PeriodoPrecoListaManutencaoViewModel;
            ListaDetalheViewModel.ProjectedAsViewModel();

            RaisePropertyChanged(() => ListaDetalheViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var agrupamentoDto = dto as AgrupamentoQuartoDto;

            if(HelperObject.IsNull(agrupamentoDto))
            {
                return;
            }

            // The grouping gets this view model's Dto collection of periods.
            agrupamentoDto.PeriodosPrecos = Dto;

            base.AtualizarDto(ref agrupamentoDto);
        }

        public override bool Valido
        {
            get
            {
                // Returns true unconditionally.
                return true;
            }
        }
    }
}
