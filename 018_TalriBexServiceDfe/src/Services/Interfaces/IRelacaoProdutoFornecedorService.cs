/*
 * Contract for loading product and supplier relations, either directly or by matching file records
 * against people and products already loaded.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.Pessoas;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IRelacaoProdutoFornecedorService
    {
        Task<IEnumerable<ItemRelacaoProdutoFornecedor>> ObterListaRelacoesProdutoFornecedor();

        /// <summary>
        /// People and products come as string-keyed lookups, so a key may hold several entries and
        /// a missing key yields an empty group.
        /// </summary>
        Task<IEnumerable<ItemRelacaoProdutoFornecedor>> ObterListaRelacoesProdutoFornecedor(
            ILookup<string, Pessoa> pessoas, ILookup<string, ProdutoServico> produtosServicos,
            IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacaoProdutosFornecedorArquivo);

    }
}
