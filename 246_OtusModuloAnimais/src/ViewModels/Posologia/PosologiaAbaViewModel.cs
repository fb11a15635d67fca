/*
 * Builds the posologia form's tab by passing two fixed labels and the main view model to
 * AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels.Posologia
{
    public class PosologiaAbaViewModel : AbaPrincipalViewModelBase
    {
        public PosologiaAbaViewModel(IViewModelPrincipal viewModel)
            : base("POSOLOGIA", "Dados principais", viewModel)
        {

        }
    }
}
