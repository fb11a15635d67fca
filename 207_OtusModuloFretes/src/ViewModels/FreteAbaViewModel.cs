/*
 * Main-data tab for a freight record, giving the base its fixed header texts and the view model
 * whose fields the tab shows.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Fretes.ViewModels
{
    public class FreteAbaViewModel : AbaPrincipalViewModelBase
    {
        public FreteAbaViewModel(IViewModelPrincipal viewModel)
            : base("FRETE", "Dados principais", viewModel)
        {
        }
    }
}
