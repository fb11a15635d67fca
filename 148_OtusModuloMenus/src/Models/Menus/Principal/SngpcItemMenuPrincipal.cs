/*
 * Builds the "SNGPC" main-menu item, forwarding grupo and both services and supplying a Secundario
 * classification, an IconeSngpc and the names "SngpcModulo" and "SngpcsView" to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class SngpcItemMenuPrincipal : ItemMenuPrincipal
    {
        public SngpcItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeSngpc(), "SNGPC", "SngpcModulo", "SngpcsView", tilesService, acessoRapidoService)
        {
        }
    }
}
