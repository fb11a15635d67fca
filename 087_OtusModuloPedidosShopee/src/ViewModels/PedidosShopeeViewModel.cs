/*
 * Sets up the Shopee orders module by passing the region manager, the order region and the order
 * list view's type name to its base class.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PedidosShopee.Views;
using Prism.Modularity;
using Prism.Regions;

namespace Otus.Modulo.PedidosShopee.ViewModels
{
    public class PedidosShopeeViewModel:ModuloBase
    {
        /// <summary>
        /// The view is named by its type name, so renaming the list view class changes this key.
        /// </summary>
        public PedidosShopeeViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPedidoShopeeRegion, typeof(PedidoShopeeListaView).Name, new ResolucaoBase())
        { 
        }
    }
}
