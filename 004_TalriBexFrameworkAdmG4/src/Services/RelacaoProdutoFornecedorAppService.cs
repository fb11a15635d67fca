/*
 * Implements IRelacaoProdutoFornecedorAppService with no dependencies. Its single method returns
 * an already-completed task holding an empty sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using System.Linq;

namespace TalriBex.FrameworkAdmG4.Services
{
    public class RelacaoProdutoFornecedorAppService : IRelacaoProdutoFornecedorAppService
    {
        public Task<IEnumerable<ItemRelacaoProdutoFornecedorConversao>> ObterListaDeRelacoesProdutoFornecedor()
        {
            return Task.FromResult(Enumerable.Empty<ItemRelacaoProdutoFornecedorConversao>());
        }
    }
}
