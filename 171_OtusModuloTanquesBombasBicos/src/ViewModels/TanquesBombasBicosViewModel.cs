/*
 * Configures the module base with the region manager, the ModuloTanqueBombaBicoRegion constant,
 * the TanqueListaView name and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TanquesBombasBicos.Views;
using Prism.Regions;
using Constant = MelriRa.Infrastructure.Crosscutting.Constant.Regioes;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class TanquesBombasBicosViewModel : ModuloBase
    {
        public TanquesBombasBicosViewModel(IRegionManager regionManager)
            : base(regionManager, Constant.ModuloTanqueBombaBicoRegion, typeof(TanqueListaView).Name, new ResolucaoBase())
        { }
    }
}
