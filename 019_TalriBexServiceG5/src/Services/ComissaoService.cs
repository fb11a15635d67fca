/*
 * Loads commission records from Firebird through the injected FirebirdContext and maps the rows
 * with MapperProjectionComissao.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Comissoes;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class ComissaoService : IComissaoService
    {
        private readonly FirebirdContext _firebirdContext;

        public ComissaoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Awaits FinanceirosQuery.Comissao on each call and passes the sequence through unchanged,
        /// with no filtering, ordering or caching in this method.
        /// </summary>
        public async Task<IEnumerable<Comissao>> ObterListaDeComissoes()
        {
            return await _firebirdContext.QueryAsync(FinanceirosQuery.Comissao, new MapperProjectionComissao());
        }
    }
}
