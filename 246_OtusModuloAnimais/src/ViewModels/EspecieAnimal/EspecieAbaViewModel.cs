/*
 * Builds the species form's tab by passing two fixed labels and the main view model to
 * AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels.EspecieAnimal
{
    public class EspecieAbaViewModel : AbaPrincipalViewModelBase
    {
        public EspecieAbaViewModel(IViewModelPrincipal viewModel)
            : base("Espécies", "Dados principais", viewModel)
        {

        }
    }
}
