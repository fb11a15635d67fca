/*
 * Main-data tab of an e-commerce synchronization; it only hands two fixed captions and the wrapped
 * view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacaoEcommerceAbaViewModel : AbaPrincipalViewModelBase
    {
        public SincronizacaoEcommerceAbaViewModel(IViewModelPrincipal viewModel) : base("E-commerce","Dados principais", viewModel)
        {
        }
    }
}
