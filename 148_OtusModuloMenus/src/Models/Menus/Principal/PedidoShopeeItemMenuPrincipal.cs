/*
 * Menu item that forwards fixed values to ItemMenuPrincipal with a Secundario classification.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PedidoShopeeItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Shares IconeShopee with ShopeeItemMenuPrincipal; the two constructors differ only in the
        /// strings passed.
        /// </summary>
        public PedidoShopeeItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeShopee(), "Pedidos da Shopee", "PedidoShopeeModulo", "PedidosShopeeView", tilesService, acessoRapidoService)
        { }
    }
}
