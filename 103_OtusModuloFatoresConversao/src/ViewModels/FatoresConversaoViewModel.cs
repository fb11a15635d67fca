/*
 * Module shell view model: it hands the base the region manager, the module's region and
 * nameof(FatorConversaoListaView), which matches the name the module registers for navigation.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.FatoresConversao.Views;
using Prism.Regions;

namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class FatoresConversaoViewModel : ModuloBase
    {
        public FatoresConversaoViewModel(IRegionManager regionManager) :
            base(regionManager, Regioes.ModuloFatorConversaoRegion, nameof(FatorConversaoListaView), new ResolucaoBase())
        {
        }
    }
}
