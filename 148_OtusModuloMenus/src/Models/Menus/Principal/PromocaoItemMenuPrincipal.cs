/*
 * Builds the "Promoções" main-menu item with a Secundario classification, an IconePromocao and the
 * names "PromocaoModulo" and "PromocoesView". grupo and both services are forwarded unchanged to
 * ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class PromocaoItemMenuPrincipal : ItemMenuPrincipal
    {
        public PromocaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconePromocao(), "Promoções", "PromocaoModulo", "PromocoesView", tilesService, acessoRapidoService)
        {
        }
    }
}
