/*
 * Hosts the Mercado Livre orders list in its Prism region through the shared module base.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.PedidosMercadoLivre.Views;
using Prism.Regions;

namespace Otus.Modulo.PedidosMercadoLivre.ViewModels
{
    public class PedidosMercadoLivreViewModel : ModuloBase
    {
        /// <summary>
        /// The view key is the simple type name, "PedidoMercadoLivreListaView".
        /// </summary>
        public PedidosMercadoLivreViewModel(IRegionManager regionManager): base(regionManager,Regioes.ModuloPedidoMercadoLivreRegion,typeof(PedidoMercadoLivreListaView).Name,new ResolucaoBase()) { }
    }
}
