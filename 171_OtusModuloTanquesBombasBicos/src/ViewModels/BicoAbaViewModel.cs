/*
 * Tab view model that passes the fixed "BICO" and "Dados principais" labels, together with the
 * given main view model, to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BicoAbaViewModel : AbaPrincipalViewModelBase
    {
        public BicoAbaViewModel(IViewModelPrincipal viewModel)
            : base("BICO", "Dados principais", viewModel)
        {
        }
    }
}
