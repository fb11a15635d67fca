/*
 * Module shell view model that adds no logic of its own. It passes the region manager, the module
 * region, the "AutoatendimentoBalancaView" view name and a ResolucaoGrande to ModuloBase.
 */
namespace Otus.Modulo.AutoatendimentoBalancas.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Infraestrutura.ViewModels;
    using Prism.Regions;

    public class AutoatendimentoBalancasViewModel : ModuloBase
    {
        public AutoatendimentoBalancasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloAutoatendimentoBalancaRegion, "AutoatendimentoBalancaView", new ResolucaoGrande())
        {
        }
    }
}
