/*
 * Loads grid records from Firebird using CadastrosQuery.Grade and MapperProjectionGrade.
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
    public class GradeService : IGradeService
    {
        private readonly FirebirdContext _firebirdContext;

        public GradeService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Each call runs the query again through the shared readonly context and returns the
        /// mapped sequence unchanged.
        /// </summary>
        public async Task<IEnumerable<Grade>> ObterListaDeGrades()
        {
            return await _firebirdContext.QueryAsync(CadastrosQuery.Grade, new MapperProjectionGrade());
        }
    }
}
