/*
 * Lists every product-supplier relation by running the ForEstoque builder through the Firebird
 * context, with MapperProjectionForEstoque shaping the rows. It keeps no cache, so each call
 * queries the database again and returns a freshly projected sequence.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceAdmG4.Services
{
    public class RelacaoProdutoFornecedorService : IRelacaoProdutoFornecedorService
    {
        private readonly FirebirdContext _firebirdContext;

        public RelacaoProdutoFornecedorService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// CadastrosQuery.ForEstoque builds a new SqlSelect on each read, so repeated calls never
        /// share builder state.
        /// </summary>
        public async Task<IEnumerable<For_Estoque>> ObterListaRelacoesProdutoForencedor()
            => await _firebirdContext.QueryAsync<For_Estoque>(CadastrosQuery.ForEstoque, new MapperProjectionForEstoque());
    }
}
