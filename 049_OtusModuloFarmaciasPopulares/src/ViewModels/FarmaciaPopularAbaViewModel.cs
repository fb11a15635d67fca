/*
 * Tab view model that hands its base class a fixed group caption, the tab title and the wrapped
 * view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.FarmaciasPopulares.ViewModels
{
    public class FarmaciaPopularAbaViewModel : AbaPrincipalViewModelBase
    {
        public FarmaciaPopularAbaViewModel(IViewModelPrincipal viewModel) :
            base("SOLICITAÇÃO", "Farmácia Popular", viewModel)
        {
        }
    }
}
