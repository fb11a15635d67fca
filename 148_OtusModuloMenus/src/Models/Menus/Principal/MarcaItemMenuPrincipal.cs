/*
 * Builds the "Marcas" main-menu item, forwarding grupo and both services to ItemMenuPrincipal
 * together with a Secundario classification, an IconeMarca and the names "MarcaModulo" and
 * "MarcasView".
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MarcaItemMenuPrincipal : ItemMenuPrincipal
    {
        public MarcaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMarca(), "Marcas", "MarcaModulo", "MarcasView", tilesService, acessoRapidoService)
        {
        }
    }
}
