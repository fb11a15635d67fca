/*
 * Main tab for an order form, passing "Pedido", "Dados do pedido" and the given view model to its
 * base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PedidosShopee.ViewModels
{
    public class PedidoShopeeAbaViewModel : AbaPrincipalViewModelBase
    {
        public PedidoShopeeAbaViewModel(IViewModelPrincipal viewModel) : base("Pedido", "Dados do pedido", viewModel)
        {

        }
    }
}
