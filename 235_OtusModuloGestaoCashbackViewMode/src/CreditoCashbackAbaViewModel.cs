/*
 * Sets up the credits tab: the base class gets the heading "CRÉDITOS GERADOS", the subtitle
 * "Resumo dos créditos" and the view model whose content the tab shows.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
    public class CreditoCashbackAbaViewModel : AbaAuxiliarViewModelBase
    {
        public CreditoCashbackAbaViewModel(IViewModelDtoBase viewModel) : base
            (
                "CRÉDITOS GERADOS",
                "Resumo dos créditos",
                viewModel
            )
        {
            
        }
    }
}
