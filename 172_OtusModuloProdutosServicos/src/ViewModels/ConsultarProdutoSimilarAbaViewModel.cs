/*
 * Tab wrapper that shows a principal view model under the caption "CONSULTAR SIMILAR", with a
 * subtitle about linking to a similar product.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarProdutoSimilarAbaViewModel : AbaPrincipalViewModelBase
    {
        public ConsultarProdutoSimilarAbaViewModel(IViewModelPrincipal viewModel) : base("CONSULTAR SIMILAR", "Vincular com produto similar", viewModel) { }
    }
}
