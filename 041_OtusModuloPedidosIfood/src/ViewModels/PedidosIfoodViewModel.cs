/*
 * Registers the iFood orders module with Prism, giving ModuloBase its region constant, the
 * "PedidoIfoodView" view name and a ResolucaoGrande instance.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.PedidosIfood.ViewModels
{
    public class PedidosIfoodViewModel : ModuloBase
    {
        public PedidosIfoodViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPedidosIfoodRegion, "PedidoIfoodView", new ResolucaoGrande())
        {
        }
    }
}
