/*
 * Main-data tab for a tanque, built from the given principal view model with the title "TANQUE"
 * and the caption "Dados principais".
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class TanqueAbaViewModel : AbaPrincipalViewModelBase
    {
        public TanqueAbaViewModel(IViewModelPrincipal viewModel)
            : base("TANQUE", "Dados principais", viewModel)
        {
        }
    }
}
