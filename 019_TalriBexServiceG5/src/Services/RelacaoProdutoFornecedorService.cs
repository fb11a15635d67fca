/*
 * Reads the relations between products and suppliers from Firebird with a fixed query and a
 * projection mapper, and exposes them as RelacaoProdutoPessoa records.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Dapper.Framework.Context.SqlServer;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class RelacaoProdutoFornecedorService : IRelacaoProdutoFornecedorService
    {
        private readonly FirebirdContext _firebirdContext;

        public RelacaoProdutoFornecedorService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Passes CadastrosQuery.RelacaoProdutoFornecedor and a new mapper instance to the context
        /// and awaits the mapped sequence. The element type is the general RelacaoProdutoPessoa and
        /// not a supplier-specific type.
        /// </summary>
        public async Task<IEnumerable<RelacaoProdutoPessoa>> ObterListaRelacoesProdutoFornecedor()
        {
            return await _firebirdContext.QueryAsync<

                RelacaoProdutoPessoa
            >(
                CadastrosQuery.RelacaoProdutoFornecedor,
                new MapperProjectionRelacaoProdutoFornecedor());
        }
    }
}
