/*
 * Entry view model for the module: it hands ModuloBase the panel region, the main view's name and
 * a ResolucaoGrande instance.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PainelPedidos.Views;
using Prism.Regions;

namespace Otus.Modulo.PainelPedidos.ViewModels
{
    public class PainelPedidoViewModel : ModuloBase
    {
        /// <summary>
        /// The view name comes from the type, so it matches the name RegisterTypeForNavigation uses
        /// in PainelPedidoModulo.
        /// </summary>
        public PainelPedidoViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloPainelPedidosRegion, typeof(PainelPedidoPrincipalView).Name, new ResolucaoGrande())
        {
        }
    }
}
