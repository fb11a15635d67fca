/*
 * Fetches price tables from Firebird by running one registration query with a projection mapper
 * through the context, and returns TabelaPreco objects.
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
    public class TabelaPrecoService : ITabelaPrecoService
    {
        private readonly FirebirdContext _firebirdContext;

        public TabelaPrecoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Each call creates a new MapperProjectionTabelaPreco and runs CadastrosQuery.TabelaPreco.
        /// Any grouping or ordering of the rows is left to the query and the mapper.
        /// </summary>
        public async Task<IEnumerable<Objects.TabelasPreco.TabelaPreco>> ObterListaTabelasPreco()
        {
            return await _firebirdContext.QueryAsync<

                Objects.TabelasPreco.TabelaPreco
            >(CadastrosQuery.TabelaPreco, new MapperProjectionTabelaPreco());
        }
    }
}
