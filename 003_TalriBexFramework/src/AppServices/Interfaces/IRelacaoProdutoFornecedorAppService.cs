/*
 * Declares an asynchronous call returning ItemRelacaoProdutoFornecedorConversao items; the default
 * in this document returns an empty sequence.
 */
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IRelacaoProdutoFornecedorAppService
    {
        Task<IEnumerable<ItemRelacaoProdutoFornecedorConversao>> ObterListaDeRelacoesProdutoFornecedor();
    }
}
