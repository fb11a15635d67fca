/*
 * Cashback module view model that hands ModuloBase the region manager, the cashback module region,
 * the "GestaoCashbackFichaView" view name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.GestaoCashback.ViewModels
{
    public class GestaoCashbacksViewModel : ModuloBase
    {
        public GestaoCashbacksViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGestaoCashbackRegion, "GestaoCashbackFichaView", new ResolucaoBase())
        { }
    }
}
