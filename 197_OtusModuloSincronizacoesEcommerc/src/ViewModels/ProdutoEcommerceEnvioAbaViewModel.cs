/*
 * Declares the "Envio" tab, with a shipping-information subtitle, around the view model passed in
 * for its content.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ProdutoEcommerceEnvioAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ProdutoEcommerceEnvioAbaViewModel(IViewModelDtoBase viewModel) 
            : base("Envio", "Informações para o transporte", viewModel)
        {
        }
    }
}
