/*
 * Loads product groups from Firebird on first use and keeps them in the instance for later calls.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

namespace TalriBex.ServiceRalnora.Services
{
    public class GrupoService : IGrupoService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<Grupos> _grupos = Enumerable.Empty<Grupos>();

        public GrupoService(FirebirdContext firebirdContext)
            => _firebirdContext = firebirdContext;

        public async Task<IEnumerable<Grupos>> ObterListaDeGrupos()
        {
            // An empty result counts as not loaded. The query therefore repeats on each call until
            // it returns at least one group.
            if (_grupos.Any())
                return _grupos;

            var grupoSql = new GrupoQuery().SqlQuery();
            _grupos = await _firebirdContext.QueryManyAsync<Grupos>(grupoSql.CommandText);              

            return _grupos;
        }
    }
}
