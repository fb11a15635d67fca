/*
 * Builds the main-menu item labelled "Composições", supplying a Secundario classification, an
 * IconeComposicao and the names "ComposicaoModulo" and "ComposicoesView" to ItemMenuPrincipal.
 * grupo and both services are forwarded unchanged.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class MontagemComposicaoItemMenuPrincipal : ItemMenuPrincipal
    {
        public MontagemComposicaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeComposicao(), "Composições", "ComposicaoModulo", "ComposicoesView", tilesService, acessoRapidoService)
        {
        }
    }
}
