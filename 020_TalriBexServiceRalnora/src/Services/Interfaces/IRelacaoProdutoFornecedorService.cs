/*
 * Contract for building product-supplier relations asynchronously from pre-built lookups, with
 * people keyed by int and products or services keyed by string, so callers must group both
 * collections first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Objects.Pessoas;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IRelacaoProdutoFornecedorService
    {
        Task<IEnumerable<RelacaoProdutoFornecedor>> ObterListaRelacoesProdutoFornecedor(
            ILookup<int, Pessoa> pessoas,
            ILookup<string, ProdutoServico> produtosServicos);
    }
}
