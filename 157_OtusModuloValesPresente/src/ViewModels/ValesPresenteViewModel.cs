/*
 * Passes the Prism region manager, the ModuloValesPresenteRegion name, the ValePresenteListaView
 * view name and a new ResolucaoBase to ModuloBase, adding no behaviour of its own.
 */
#region

using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ValesPresente.Views;
using Prism.Regions;

#endregion

namespace Otus.Modulo.ValesPresente.ViewModels
{
    public class ValesPresenteViewModel : ModuloBase
    {
        public ValesPresenteViewModel(IRegionManager regionManager)
            : base(
                regionManager,
                Regioes.ModuloValesPresenteRegion,
                typeof(ValePresenteListaView).Name,
                new ResolucaoBase())
        {
        }
    }
}
