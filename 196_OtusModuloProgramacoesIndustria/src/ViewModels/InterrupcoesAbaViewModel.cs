/*
 * Auxiliary tab that presents the given view model under the title "Interrupções" and the subtitle
 * "Horários de pausa".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Modulo.ProgramacoesIndustria.ViewModels
{
    public class InterrupcoesAbaViewModel : AbaAuxiliarViewModelBase
    {
        public InterrupcoesAbaViewModel(IViewModelDtoBase viewModel) : base ("Interrupções", "Horários de pausa", viewModel)
        {
        }
    }
}
