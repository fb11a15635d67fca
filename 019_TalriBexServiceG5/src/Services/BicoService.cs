/*
 * Reads the Bico rows from the Firebird database through an injected context and projects each row
 * with MapperProjectionBico.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Bicos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class BicoService : IBicoService
    {
        private readonly FirebirdContext _firebirdContext;

        public BicoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Runs CadastrosQuery.Bico with a new mapper on every call and awaits it, so each call
        /// queries the database again; nothing is cached here.
        /// </summary>
        public async Task<IEnumerable<Bico>> ObterListaDeBicos()
        {
            return await _firebirdContext.QueryAsync(CadastrosQuery.Bico, new MapperProjectionBico());
        }
    }
}
