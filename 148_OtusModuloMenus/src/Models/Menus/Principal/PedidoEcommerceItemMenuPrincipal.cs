/*
 * Builds the "Pedidos e-commerce" main-menu item with a Secundario classification and an
 * IconePedidoEcommerce.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PedidoEcommerceItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Besides "PedidoEcommerceModulo" and "PedidosEcommerceView", it passes a ninth argument,
        /// "PedidoEcommerceListaView", which most items here omit.
        /// </summary>
        public PedidoEcommerceItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconePedidoEcommerce(), "Pedidos e-commerce", "PedidoEcommerceModulo", "PedidosEcommerceView", tilesService, acessoRapidoService, "PedidoEcommerceListaView")
        {
        }
    }
}
