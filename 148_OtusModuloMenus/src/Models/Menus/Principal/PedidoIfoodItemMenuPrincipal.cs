/*
 * Builds the "Pedidos do iFood" main-menu item, supplying a Secundario classification, an
 * IconePedidoIfood and the names "PedidoIfoodModulo" and "PedidosIfoodView". tilesServicer and the
 * other service are forwarded unchanged.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PedidoIfoodItemMenuPrincipal : ItemMenuPrincipal
    {
        public PedidoIfoodItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconePedidoIfood(), "Pedidos do iFood", "PedidoIfoodModulo", "PedidosIfoodView", tilesServicer, acessoRapidoService)
        {
        }
    }
}
