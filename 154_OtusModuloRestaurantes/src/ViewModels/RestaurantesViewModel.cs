/*
 * Restaurant module shell: it gives ModuloBase the region manager, the ModuloRestauranteRegion
 * region, the "RestauranteView" view name and a ResolucaoGrande resolution.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.Restaurantes.ViewModels
{
    public class RestaurantesViewModel : ModuloBase
    {
        public RestaurantesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRestauranteRegion, "RestauranteView", new ResolucaoGrande())
        {
        }
    }
}
