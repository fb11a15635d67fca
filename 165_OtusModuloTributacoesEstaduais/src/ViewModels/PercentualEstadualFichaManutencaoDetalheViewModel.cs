/*
 * Detail row view model wrapping one state tax entry, a UFTributacaoViewModel, inside a
 * maintenance form. It passes projection, validity and DTO updates through to the wrapped entry.
 * It also offers a duplicate command that publishes a copy of a row as an event for other
 * listeners to pick up.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesEstaduais.Events;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class PercentualEstadualFichaManutencaoDetalheViewModel : FichaManutencaoDetalheBase<UFTributacaoViewModel>
    {
        public PercentualEstadualFichaManutencaoDetalheViewModel(UFTributacaoViewModel baseDto) : base(baseDto)
        {
            DuplicarCommand = new DelegateCommand<object>(Duplicar);
        }

        /// <summary>
        /// The command parameter must be a row of this type, and any other object is ignored. The
        /// row's data is copied into a fresh DTO before publishing.
        /// </summary>
        private void Duplicar(object obj)
        {
            var padraoDetalheViewModel = obj as PercentualEstadualFichaManutencaoDetalheViewModel;

            if(padraoDetalheViewModel.IsNull())
                return;

            UFTributacaoDto dto = new UFTributacaoDto();

            padraoDetalheViewModel.Dto.AtualizarDto(ref dto);

            // Clears the state on the copy, so the duplicate is not tied to the original row's
            // state.
            dto.UF = new UFDtoNull();

            DadosSistema.GetEventPublisher().Publish(new DuplicarTributacaoEstadualEvent(dto));
        }
        public override void ProjectedAsViewModel()
        {
            Dto.ProjectedAsViewModel();
        }

        /// <summary>
        /// Acts only when the target is a UFTributacaoViewModel. It writes this row's data into
        /// that target's DTO, then lets the base class update the same DTO.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var viewModel = dto as UFTributacaoViewModel;

            if(viewModel.IsNull())
                return;

            UFTributacaoDto tributacaoDto = viewModel.Dto;
            
            Dto.AtualizarDto(ref tributacaoDto);

            base.AtualizarDto(ref tributacaoDto);
        }

        /// <summary>
        /// The row is valid exactly when the wrapped entry is valid.
        /// </summary>
        public override bool Valido { get { return Dto.Valido; } }

        public ICommand DuplicarCommand { get; set; }
    }
}
