/*
 * Tab model for the main ad data, passing the fixed labels "Anúncio" and "Dados principais" and
 * the given view model to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreAbaViewModel : AbaPrincipalViewModelBase
    {
        public AnuncioMercadoLivreAbaViewModel(IViewModelPrincipal viewModel) : base("Anúncio", "Dados principais", viewModel)
        {
        }
    }
}
