/*
 * Defines a tab that hosts a given main view model, passing two fixed text labels to
 * AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class EnviarQuartosHunitAbaViewModel : AbaPrincipalViewModelBase
    {
        public EnviarQuartosHunitAbaViewModel(IViewModelPrincipal viewModel)
            : base("Enviar quartos", "Períodos sincronizados", viewModel)
        {
        }
    }
}
