/*
 * Queries product groups with CadastrosQuery.Grupo and maps each row through
 * MapperProjectionGrupo. The mapped Grupos_Novos sequence is returned directly, with no caching,
 * so every call runs the query again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceAdmG4.Mappers;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries;
using TalriBex.ServiceAdmG4.Services.Interfaces;

namespace TalriBex.ServiceAdmG4.Services
{
    public class GrupoService : IGrupoService
    {
        private readonly FirebirdContext _firebirdContext;

        public GrupoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        public async Task<IEnumerable<Grupos_Novos>> ObterListaDeGrupos()
        {
            var grupos = await _firebirdContext.QueryAsync<Grupos_Novos>(CadastrosQuery.Grupo, new MapperProjectionGrupo());

            return grupos;
        }
    }
}
