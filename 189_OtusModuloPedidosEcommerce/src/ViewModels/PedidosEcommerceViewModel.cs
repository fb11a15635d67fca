/*
 * Registers the order module by passing the region manager, the order e-commerce region and the
 * list view name to ModuloBase. It adds no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PedidosEcommerce.Views;

namespace Otus.Modulo.PedidosEcommerce.ViewModels
{
    public class PedidosEcommerceViewModel : ModuloBase
    {
        public PedidosEcommerceViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPedidoEcommerceRegion, nameof(PedidoEcommerceListaView), new ResolucaoBase())
        {
            
        }
    }
}
