/*
 * Builds the "LMC" main-menu item, handing ItemMenuPrincipal a Secundario classification, an
 * IconeLivroMovimentacaoCombustivel and the names "LivroMovimentacaoCombustivelModulo" and
 * "LivrosMovimentacaoCombustivelView", while grupo and the two services pass through unchanged.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class LivroMovimentacaoCombustivelItemMenuPrincipal : ItemMenuPrincipal
    {
        public LivroMovimentacaoCombustivelItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeLivroMovimentacaoCombustivel(), "LMC", "LivroMovimentacaoCombustivelModulo", "LivrosMovimentacaoCombustivelView", tilesService, acessoRapidoService)
        {
        }
    }
}
