/*
 * Declares the "Variações" tab, with a product-grade subtitle, around the view model it receives.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceGradeAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ProdutoEcommerceGradeAbaViewModel(IViewModelDtoBase viewModel)
            : base("Variações", "Grade do produto", viewModel)
        {
        }
    }
}
