/*
 * A tab view model that passes "Entrega", "Transportadora e cubagem" and the wrapped view model to
 * `AbaAuxiliarViewModelBase`; it adds no behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnuncioShopeeEntregaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AnuncioShopeeEntregaAbaViewModel(IViewModelDtoBase viewModel)
            : base("Entrega", "Transportadora e cubagem", viewModel)
        {

        }
    }
}
