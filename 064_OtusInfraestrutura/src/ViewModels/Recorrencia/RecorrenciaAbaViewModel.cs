/*
 * Recurrence tab of a main view model; it only passes a fixed title, a subtitle and the owning
 * view model to the tab base class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Recorrencia
{
    public class RecorrenciaAbaViewModel : AbaPrincipalViewModelBase
    {
        public RecorrenciaAbaViewModel(IViewModelPrincipal viewModel) : base("Recorrência", "Repetir agendamento",
            viewModel)
        {
        }
    }
}
