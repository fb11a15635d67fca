/*
 * Main tab that shows the given principal view model under the title "Raças" with the subtitle
 * "Dados principais".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels.RacaAnimal
{
    public class RacaAnimalAbaViewModel : AbaPrincipalViewModelBase
    {
        public RacaAnimalAbaViewModel(IViewModelPrincipal viewModel)
            : base("Raças", "Dados principais", viewModel)
        {
        }
    }
}
