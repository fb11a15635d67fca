/*
 * Provides the Grupo records stored in Firebird, read through CadastrosQuery.Grupo.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Grupos;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class GrupoService : IGrupoService
    {
        private readonly FirebirdContext _firebirdContext;

        public GrupoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }
        /// <summary>
        /// Awaits the query with a fresh MapperProjectionGrupo and returns every mapped row, with
        /// no sorting or filtering in this method.
        /// </summary>
        public async Task<IEnumerable<Grupo>> ObterListaDeGrupos()
        {
            return await _firebirdContext.QueryAsync(CadastrosQuery.Grupo, new MapperProjectionGrupo());
        }
    }
}
