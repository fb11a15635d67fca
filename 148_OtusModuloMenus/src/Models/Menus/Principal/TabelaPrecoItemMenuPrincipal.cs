/*
 * Builds the "Tabelas de preço" main-menu item with a Secundario classification, an
 * IconeTabelaPreco and the names "TabelaPrecoModulo" and "TabelasPrecoView", forwarding grupo and
 * both services to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class TabelaPrecoItemMenuPrincipal : ItemMenuPrincipal
    {
        public TabelaPrecoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeTabelaPreco(), "Tabelas de preço", "TabelaPrecoModulo", "TabelasPrecoView", tilesService, acessoRapidoService)
        {
        }
    }
}
