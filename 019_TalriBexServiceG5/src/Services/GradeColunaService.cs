/*
 * Reads grid column definitions from Firebird through CadastrosQuery.GradeColuna.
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
    public class GradeColunaService : IGradeColunaService
    {
        private readonly FirebirdContext _firebirdContext;

        public GradeColunaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// The context from the constructor runs the query and MapperProjectionGradeColuna maps
        /// each row; GradeLinhaService and GradeService read the row and grid records the same way.
        /// </summary>
        public async Task<IEnumerable<GradeColuna>> ObterListaDeGradeColunas()
        {
            return await _firebirdContext.QueryAsync(CadastrosQuery.GradeColuna, new MapperProjectionGradeColuna());
        }
    }
}
