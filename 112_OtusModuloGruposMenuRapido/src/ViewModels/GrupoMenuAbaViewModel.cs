/*
 * Main tab of the quick-menu group form, giving the base its title, its section label and the
 * group view model it shows.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class GrupoMenuAbaViewModel : AbaPrincipalViewModelBase
    {
        public GrupoMenuAbaViewModel(IViewModelPrincipal viewModel)
            : base("Grupos complementos",
                   "Dados principais",
                   viewModel)
        {

        }
    }
}
