/*
 * Builds the "Restaurante" main-menu item, supplying a Secundario classification, an
 * IconeRestaurante and the names "RestauranteModulo" and "RestaurantesView". tilesServicer and the
 * other service are forwarded to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RestauranteItemMenuPrincipal : ItemMenuPrincipal
    {
        public RestauranteItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeRestaurante(), "Restaurante", "RestauranteModulo", "RestaurantesView", tilesServicer, acessoRapidoService)
        {
        }
    }
}
