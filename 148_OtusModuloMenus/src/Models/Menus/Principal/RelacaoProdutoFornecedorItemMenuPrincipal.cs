/*
 * Builds the "Relação Produtos Fornecedor" main-menu item with a Secundario classification, an
 * IconeRelacaoProdutoPessoa and the names "RelacaoProdutoFornecedorModulo" and
 * "RelacoesProdutoFornecedorView". The base-constructor call spans two lines but takes the usual
 * eight arguments.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RelacaoProdutoFornecedorItemMenuPrincipal : ItemMenuPrincipal
    {
        public RelacaoProdutoFornecedorItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeRelacaoProdutoPessoa(), "Relação Produtos Fornecedor",
                "RelacaoProdutoFornecedorModulo", "RelacoesProdutoFornecedorView", tilesService, acessoRapidoService)
        {
        }
    }
}
