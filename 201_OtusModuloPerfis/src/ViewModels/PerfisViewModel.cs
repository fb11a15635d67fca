/*
 * Root view model of the profiles module, tied to the profile module region with an empty second
 * argument and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Perfis.ViewModels
{
    public class PerfisViewModel : ModuloBase
    {
        public PerfisViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPerfilRegion, string.Empty, new ResolucaoBase()) { }
    }
}
