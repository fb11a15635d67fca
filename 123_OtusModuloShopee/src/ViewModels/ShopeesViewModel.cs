/*
 * Module-level view model that passes the region manager, the Shopee module region, the
 * "ShopeeView" view name and a new ResolucaoBase to ModuloBase, which holds all of its behavior.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Classes;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Shopee.ViewModels
{
    public class ShopeesViewModel : ModuloBase
    {
        public ShopeesViewModel(IRegionManager regionManager)
             : base(regionManager, Regioes.ModuloShopeeRegion, "ShopeeView", new ResolucaoBase())
        {

        }
    }
}
