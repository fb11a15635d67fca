/*
 * Module entry view model that passes the region manager, the Shopee listings region and the list
 * view name to ModuloBase, adding no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnunciosShopeeViewModel : ModuloBase
    {
        public AnunciosShopeeViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloAnuncioShopeeRegion, "AnuncioShopeeListaView", new ResolucaoBase())
        {   
        }
    }
}
