/*
 * Builds the "Objetos" main-menu item, forwarding grupo and both services and supplying a
 * Secundario classification, an IconeObjeto and the names "ObjetoModulo" and "ObjetosView" to
 * ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ObjetoItemMenuPrincipal : ItemMenuPrincipal
    {
        public ObjetoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeObjeto(), "Objetos", "ObjetoModulo", "ObjetosView", tilesService, acessoRapidoService)
        {
        }
    }
}
