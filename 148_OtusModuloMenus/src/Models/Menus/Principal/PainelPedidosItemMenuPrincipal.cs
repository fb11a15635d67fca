/*
 * Builds the "Painel de pedidos" main-menu item with a Secundario classification and an
 * IconePainelPedidosRestaurante. Both names are singular, "PainelPedidoModulo" and
 * "PainelPedidoView", and grupo and both services are forwarded.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PainelPedidosItemMenuPrincipal : ItemMenuPrincipal
    {
        public PainelPedidosItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconePainelPedidosRestaurante(), "Painel de pedidos", "PainelPedidoModulo", "PainelPedidoView", tilesService, acessoRapidoService)
        {
        }
    }
}
