/*
 * Builds one form from a single programming DTO with two tabs that share that DTO: the programming
 * data and its interruptions. The interruptions view model is created first because the
 * programming view model receives it in its constructor. Whenever an interruption is added or
 * removed, the form calls Calcular on the programming view model, which keeps its computed values
 * in step with the pause list.
 */
using System;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class ProgramacaoIndustriaFormulario : FormularioEntity<ProgramacaoIndustriaDto>
    {

        private readonly InterrupcaoViewModel _interrupcoesViewModel;
        private readonly ProgramacaoIndustriaViewModel _programacaoIndustriaViewModel;

        public ProgramacaoIndustriaFormulario(ProgramacaoIndustriaDto dto) : base(dto)
        {
            _interrupcoesViewModel = new InterrupcaoViewModel(Dto);
            // The subscription is made before the programming view model exists, so the event must
            // not fire before the next line assigns it.
            _interrupcoesViewModel.AlterouInterrupcaoEvent += InterrupcoesViewModelOnAlterouInterrupcaoEvent;
            _programacaoIndustriaViewModel = new ProgramacaoIndustriaViewModel(Dto, _interrupcoesViewModel);

            AdicionarProjetarAbas(
                new ProgramacaoIndustriaAbaViewModel(_programacaoIndustriaViewModel),
                new InterrupcoesAbaViewModel(_interrupcoesViewModel)
                );

        }

        private void InterrupcoesViewModelOnAlterouInterrupcaoEvent(object sender, EventArgs eventArgs)
        {
            _programacaoIndustriaViewModel.Calcular();
        }

        /// <summary>
        /// Unsubscribing drops the interruptions view model's reference to this form's handler.
        /// </summary>
        public override void Dispose()
        {
            _interrupcoesViewModel.AlterouInterrupcaoEvent -= InterrupcoesViewModelOnAlterouInterrupcaoEvent;
        }
    }

}
