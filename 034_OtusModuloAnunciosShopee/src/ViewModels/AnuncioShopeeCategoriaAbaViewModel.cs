/*
 * A tab view model that passes "Categoria", "Atributos e marca" and the wrapped view model to
 * `AbaAuxiliarViewModelBase`; it adds no behaviour.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnuncioShopeeCategoriaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AnuncioShopeeCategoriaAbaViewModel(IViewModelDtoBase viewModel) : base("Categoria", "Atributos e marca", viewModel)
        {
        }
    }
}
