/*
 * Entry view model for the labour module, tying its region to MaoObraFichaView by type name, the
 * same name the module registers that view under for navigation.
 */
namespace Otus.Modulo.MaosObra.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Otus.Infraestrutura.ViewModels;
    using Prism.Regions;

    public class MaosObraViewModel : ModuloBase
    {
        public MaosObraViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloMaosObraRegion, nameof(Views.MaoObraFichaView), new ResolucaoBase())
        {
        }
    }
}
