/*
 * Defines the product's images tab, passing its title, caption and owning view model to the shared
 * tab base.
 */
namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class ProdutoEcommerceImagensAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region ctor

        public ProdutoEcommerceImagensAbaViewModel(IViewModelDtoBase viewModel) : base("Imagens", "Imagens do produto", viewModel) { }

        #endregion
    }
}
