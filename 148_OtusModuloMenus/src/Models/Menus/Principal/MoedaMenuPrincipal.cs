/*
 * Builds the "Moedas" main-menu item, passing ItemMenuPrincipal a Secundario classification, an
 * IconeMoeda and the names "MoedasModulo" and "MoedasView", plus grupo and both services
 * unchanged.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MoedaMenuPrincipal : ItemMenuPrincipal
    {
        public MoedaMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeMoeda(), "Moedas", "MoedasModulo", "MoedasView", tilesService, acessoRapidoService)
        {
        }
    }
}
