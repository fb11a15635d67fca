/*
 * Principal tab that passes the caption "Pet", a subtitle and the main view model to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AnimalAbaViewModel : AbaPrincipalViewModelBase
    {
        public AnimalAbaViewModel(IViewModelPrincipal viewModel) : base("Pet", "Dados principais", viewModel)
        {
        }
    }
}
