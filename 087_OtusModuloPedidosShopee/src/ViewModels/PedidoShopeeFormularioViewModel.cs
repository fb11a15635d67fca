/*
 * Form view model for a Shopee Order that wraps the order in a PedidoShopeeViewModel and adds it
 * as a main tab.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;

namespace Otus.Modulo.PedidosShopee.ViewModels
{
    public class PedidoShopeeFormularioViewModel : FormularioEntity<Order>
    {
        public PedidoShopeeFormularioViewModel(Order dto) : base(dto)
        {
            // Passes the base's Dto rather than the parameter, so the tab wraps what the base
            // stored.
            AdicionarProjetarAbas(new PedidoShopeeAbaViewModel(new PedidoShopeeViewModel(Dto)));
        }
    }
}
