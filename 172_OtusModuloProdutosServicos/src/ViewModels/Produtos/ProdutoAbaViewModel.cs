/*
 * Wraps a view model as a tab, passing the base class the fixed strings "PRODUTOS" and
 * "Mercadorias".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Produtos
{
    public class ProdutoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ProdutoAbaViewModel(IViewModelDtoBase viewModel) : base("PRODUTOS", "Mercadorias", viewModel)
        { }
    }
}
