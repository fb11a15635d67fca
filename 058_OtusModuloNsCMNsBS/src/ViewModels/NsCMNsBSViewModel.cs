/*
 * Shell view model for this module that passes ModuloBase the region manager, the NCMNBS module
 * region, the NCMNBSListaView name and a new ResolucaoBase.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using Prism.Regions;
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Views;
    using Infraestrutura.ViewModels;

    public class NsCMNsBSViewModel : ModuloBase
    {
        public NsCMNsBSViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloNCMNBSRegion, typeof(NCMNBSListaView).Name, new ResolucaoBase())
        {
        }
    }
}
