/*
 * Lists accounts from Firebird by running FinanceirosQuery.Conta through the context given to the
 * constructor.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Contas;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class ContaService : IContaService
    {
        private readonly FirebirdContext _firebirdContext;

        public ContaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Each call builds a new MapperProjectionConta, awaits the query and returns the mapped
        /// sequence without changes.
        /// </summary>
        public async Task<IEnumerable<Conta>> ObterListaDeContas()
        {
            return await _firebirdContext.QueryAsync(FinanceirosQuery.Conta, new MapperProjectionConta());
        }
    }
}
