/*
 * Passes two fixed texts and the given view model to its base class and adds nothing else.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Cheques.ViewModels
{
    public class ChequeAbaViewModel : AbaPrincipalViewModelBase
    {
        public ChequeAbaViewModel(IViewModelPrincipal viewModel)
            : base("Cheque", "Dados principais", viewModel) { }
    }
}
