/*
 * Declares the "Ficha técnica" tab, with a product-detail subtitle, around the view model it
 * receives.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceFichaTecnicaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ProdutoEcommerceFichaTecnicaAbaViewModel(IViewModelDtoBase viewModel) 
            : base("Ficha técnica", "Detalhamento do produto", viewModel)
        {
        }
    }
}
