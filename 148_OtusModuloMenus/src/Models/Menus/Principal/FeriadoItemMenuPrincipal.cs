/*
 * Menu item with no behavior beyond forwarding fixed values and the caller's group and services to
 * ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class FeriadoItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Seven-argument base call; body empty.
        /// </summary>
        public FeriadoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeFeriado(), "Feriados", "FeriadoModulo", "FeriadosView", tilesService, acessoRapidoService)
        { }
    }
}
