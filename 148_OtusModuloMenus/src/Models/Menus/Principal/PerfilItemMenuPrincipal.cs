/*
 * Builds the "Perfis do usuário" main-menu item with a Secundario classification and an
 * IconeAuxiliar rather than an icon type named after the item.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PerfilItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Passes an extra ninth argument, "PerfilListaView", after "PerfilModulo" and
        /// "PerfisView".
        /// </summary>
        public PerfilItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeAuxiliar(), "Perfis do usuário", "PerfilModulo", "PerfisView", tilesService, acessoRapidoService, "PerfilListaView")
        {
        }
    }
}
