/*
 * Builds the Dose form's tab by passing two fixed labels and the main view model to
 * AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels.Dose
{
    public class DoseAbaViewModel : AbaPrincipalViewModelBase
    {
        public DoseAbaViewModel(IViewModelPrincipal viewModel)
            : base("DOSE", "Dados principais", viewModel)
        {

        }
    }
}
