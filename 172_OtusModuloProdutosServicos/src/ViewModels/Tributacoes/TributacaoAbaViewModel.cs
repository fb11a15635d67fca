/*
 * Declares an auxiliary tab titled "TRIBUTAÇÕES" and passes its title, its subtitle and the
 * wrapped view model to the base class unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes
{
    public class TributacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public TributacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("TRIBUTAÇÕES", "Federal, estadual, municipal", viewModel)
        {
        }
    }
}
