/*
 * Builds the "Mapa de mesas" main-menu item, giving ItemMenuPrincipal a Secundario classification,
 * an IconeMapaMesa and the names "MapaMesaModulo" and "MapaMesasView". The tilesServicer parameter
 * is forwarded as the tiles service.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MapaMesaItemMenuPrincipal : ItemMenuPrincipal
    {
        public MapaMesaItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMapaMesa(), "Mapa de mesas", "MapaMesaModulo", "MapaMesasView", tilesServicer, acessoRapidoService)
        {
        }
    }
}
