/*
 * Implements IRelacaoProdutoFornecedorAppService by returning a completed task that holds an empty
 * ItemRelacaoProdutoFornecedorConversao sequence.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Default
{
    public class RelacaoProdutoFornecedorDefaultAppService : IRelacaoProdutoFornecedorAppService
    {
        public Task<IEnumerable<ItemRelacaoProdutoFornecedorConversao>> ObterListaDeRelacoesProdutoFornecedor()
        {
            // The result is empty rather than null, so callers can iterate it or call Count() on
            // it without a null check.
            return Task.FromResult(Enumerable.Empty<ItemRelacaoProdutoFornecedorConversao>());
        }
    }
}
