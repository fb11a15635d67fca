/*
 * Builds the "Pedidos do Mercado Livre" main-menu item with a Secundario classification and the
 * names "PedidoMercadoLivreModulo" and "PedidosMercadoLivreView". It reuses IconeMercadoLivre, the
 * icon type of the Mercado Livre authentication item.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PedidoMercadoLivreItemMenuPrincipal : ItemMenuPrincipal
    {
        public PedidoMercadoLivreItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMercadoLivre(), "Pedidos do Mercado Livre", "PedidoMercadoLivreModulo", "PedidosMercadoLivreView", tilesService, acessoRapidoService)
        {
        }
    }
}
