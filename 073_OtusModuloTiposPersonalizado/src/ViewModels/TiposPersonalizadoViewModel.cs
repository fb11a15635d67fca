/*
 * Module shell view model that hands its base the region manager, the custom-type module region,
 * the list view's name as the view to show, and a new ResolucaoBase.
 */
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Modulo.TiposPersonalizado.ViewModels
{
    public class TiposPersonalizadoViewModel : ModuloBase
    {
        public TiposPersonalizadoViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloTipoPersonalizadoRegion, "TipoPersonalizadoListaView", new ResolucaoBase())
        {
        }
    }
}
