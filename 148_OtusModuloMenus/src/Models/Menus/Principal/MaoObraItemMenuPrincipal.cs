/*
 * Builds the "Mão de obra" main-menu item: the constructor forwards grupo and both services and
 * supplies a Secundario classification, an IconeMaoObra and the names "MaoObraModulo" and
 * "MaosObraView".
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MaoObraItemMenuPrincipal : ItemMenuPrincipal
    {
        public MaoObraItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMaoObra(), "Mão de obra", "MaoObraModulo", "MaosObraView", tilesService, acessoRapidoService)
        {
        }
    }
}
