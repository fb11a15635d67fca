/*
 * A tab view model that passes "Variações", "Grade" and the wrapped view model to
 * `AbaAuxiliarViewModelBase`; it adds no behaviour of its own.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnuncioShopeeVariacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public AnuncioShopeeVariacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("Variações", "Grade", viewModel)
        {

        }
    }
}
