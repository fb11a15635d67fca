/*
 * Reads grid row definitions from Firebird through CadastrosQuery.GradeLinha and maps them to
 * GradeLinha.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class GradeLinhaService : IGradeLinhaService
    {
        private readonly FirebirdContext _firebirdContext;

        public GradeLinhaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Awaits the query with a mapper built for this call and returns all rows; the method
        /// takes no parameter, so no subset can be requested.
        /// </summary>
        public async Task<IEnumerable<GradeLinha>> ObterListaDeGradeLinhas()
        {
            return await _firebirdContext.QueryAsync(CadastrosQuery.GradeLinha, new MapperProjectionGradeLinha());
        }
    }
}
