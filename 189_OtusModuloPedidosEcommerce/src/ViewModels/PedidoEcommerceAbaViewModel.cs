/*
 * Defines the tab for an e-commerce order: the base class receives a fixed title, a fixed
 * description and the view model the caller passes in.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Main.Service;

namespace Otus.Modulo.PedidosEcommerce.ViewModels
{
    public class PedidoEcommerceAbaViewModel : AbaPrincipalViewModelBase
    {
        public PedidoEcommerceAbaViewModel(IViewModelPrincipal viewModel)
            : base("Pedido e-commerce",
                  "Pedido recebido do site",
                  viewModel)
        { }
    }
}
