/*
 * Builds the "Montagem de Kits" main-menu item, giving ItemMenuPrincipal a Secundario
 * classification, an IconeKit and the names "KitModulo" and "KitsView", and passing grupo and both
 * services through unchanged.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class KitItemMenuPrincipal : ItemMenuPrincipal
    {
        public KitItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeKit(), "Montagem de Kits", "KitModulo", "KitsView", tilesService, acessoRapidoService)
        {
        }
    }
}
