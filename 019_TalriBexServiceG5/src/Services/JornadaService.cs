/*
 * Fetches the jornada records from Firebird with a single query and mapper pair, and returns the
 * context's result as it is.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Constants;
using TalriBex.ServiceG5.Objects.Jornadas;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.ServiceG5.Services
{
    public class JornadaService : IJornadaService
    {
        private readonly FirebirdContext _firebirdContext;


        public JornadaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }


        /// <summary>
        /// The service holds no state besides the context, so each call runs the query again.
        /// Nothing is cached between calls.
        /// </summary>
        public async Task<IEnumerable<Jornada>> ObterListaDeJornadas()
        {
            var resultado = await _firebirdContext.QueryAsync<Jornada>(
                JornadaQuery.Jornada,
                new MapperProjectionJornada()
            );

            return resultado;
        }
    }
}
