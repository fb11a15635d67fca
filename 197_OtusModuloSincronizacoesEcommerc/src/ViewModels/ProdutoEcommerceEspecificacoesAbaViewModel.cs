/*
 * Declares the "Especificações" tab, with a product-information subtitle, around the view model it
 * receives.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceEspecificacoesAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ProdutoEcommerceEspecificacoesAbaViewModel(IViewModelDtoBase viewModel)
            : base("Especificações", "Informações do produto", viewModel)
        {
        }
    }
}
