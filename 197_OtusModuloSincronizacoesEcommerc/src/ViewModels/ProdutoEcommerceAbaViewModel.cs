/*
 * Wraps a product view model as a main tab titled "Produto" with the subtitle "Dados principais",
 * handing the view model to the base tab class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceAbaViewModel : AbaPrincipalViewModelBase
    {
        public ProdutoEcommerceAbaViewModel(IViewModelPrincipal viewModel)
            : base("Produto", "Dados principais", viewModel)
        {
        }
    }
}
