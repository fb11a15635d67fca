/*
 * Reads stock groups from Firebird once per GrupoService instance and hands back the same list on
 * later calls.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services
{
    public class GrupoService : IGrupoService
    {
        private readonly FirebirdContext _firebirdContext;
        private IEnumerable<Tb_Est_Grupo> _grupos = Enumerable.Empty<Tb_Est_Grupo>();

        public GrupoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Tb_Est_Grupo>> ObterListaDeGrupos()
        {
            // The cache test is Any(), so a query that returns no groups is not cached and runs
            // again on every call.
            if (_grupos.Any())
            {
                return _grupos;
            }

            var sqlGrupo = new GrupoQuery().SqlQuery().CommandText;
            _grupos = await _firebirdContext.QueryManyAsync<Tb_Est_Grupo>(sqlGrupo);

            return _grupos;
        }
    }
}
