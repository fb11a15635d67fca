/*
 * Reads custom field type definitions from Firebird through one query and a projection mapper, and
 * returns them as CampoPersonalizado objects.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class TipoPersonalizadoService : ITipoPersonalizadoService
    {
        private readonly FirebirdContext _firebirdContext;

        public TipoPersonalizadoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Returns the context's task directly without async/await, so no extra state machine is
        /// created and the caller awaits the query's own task.
        /// </summary>
        public Task<IEnumerable<CampoPersonalizado>> ObterListaTiposPersonalizados()
        {
            return _firebirdContext.QueryAsync<CampoPersonalizado>(
                CadastrosQuery.TipoPersonalizado,
                new MapperProjectionCampoPersonalizado());
        }
    }
}
