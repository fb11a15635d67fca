/*
 * Implements IGradeAppService with a fixed result: a completed task carrying an empty
 * GradeConversao sequence, identical on every call and available without any waiting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grades;

namespace TalriBex.Framework.AppServices.Default
{
    public class GradeDefaultAppService : IGradeAppService
    {
        public Task<IEnumerable<GradeConversao>> ObterListaDeGrades()
        {
            return Task.FromResult(Enumerable.Empty<GradeConversao>());
        }
    }
}
