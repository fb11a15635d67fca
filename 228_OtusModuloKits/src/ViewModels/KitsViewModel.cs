/*
 * Sets up the kits module shell by giving the base the kits region, KitListaView as the view
 * opened there by name, and a new ResolucaoBase.
 */
using Otus.Modulo.Kits.Views;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Kits.ViewModels
{
    public class KitsViewModel : ModuloBase
    {
        public KitsViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloKitsRegion, typeof(KitListaView).Name, new ResolucaoBase())
        {

        }
    }
}
