/*
 * ObterProdutos supplies raw products, and ObterListaProdutosServicos takes the lookup lists that
 * ProdutoServico searches; those lists come from products through the taxation, unit, group and
 * brand services.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServicesSic.Objects.Produtos;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IProdutoService
    {
        Task<IEnumerable<Produto>> ObterProdutos();
        Task<IEnumerable<ProdutoServico>> ObterListaProdutosServicos(IEnumerable<TributacaoEstadual> tributacoesEstaduais, IEnumerable<UnidadeMedida> unidadesMedidas, IEnumerable<Grupo> grupos, IEnumerable<Marca> marcas);
    }
}
