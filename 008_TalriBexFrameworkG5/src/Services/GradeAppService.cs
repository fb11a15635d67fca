/*
 * Retrieves grade records from the injected service and returns them mapped by the static
 * GradeProjection into GradeConversao objects; nothing is cached, so each call queries the service
 * again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grades;
using TalriBex.FrameworkG5.Projections;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class GradeAppService : IGradeAppService
    {
        private readonly IGradeService _gradeService;

        public GradeAppService(IGradeService gradeService)
        {
            _gradeService = gradeService;
        }

        public async Task<IEnumerable<GradeConversao>> ObterListaDeGrades()
        {
            var grades = await _gradeService.ObterListaDeGrades();

            // A failure from the service surfaces as a faulted task before this mapping runs.
            var gradesProjetadas = GradeProjection.ProjectListModelAsConversao(grades);

            return gradesProjetadas;
        }
    }
}
