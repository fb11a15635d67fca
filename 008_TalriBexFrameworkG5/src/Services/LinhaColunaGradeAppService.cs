/*
 * Builds one combined list from grade rows and columns: it awaits rows from one injected service,
 * then columns from another, and passes both to LinhaColunaGradeProjection to produce
 * LinhaColunaConversao objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grades;
using TalriBex.FrameworkG5.Projections.GradeLinhasColunas;
using TalriBex.ServiceG5.Services.Interfaces;

namespace TalriBex.FrameworkG5.Services
{
    public class LinhaColunaGradeAppService : ILinhaColunaGradeAppService
    {
        private readonly IGradeLinhaService _gradeLinhaService;
        private readonly IGradeColunaService _gradeColunaService;

        public LinhaColunaGradeAppService(IGradeLinhaService gradeLinhaService, IGradeColunaService gradeColunaService)
        {
            _gradeLinhaService = gradeLinhaService;
            _gradeColunaService = gradeColunaService;
        }

        public async Task<IEnumerable<LinhaColunaConversao>> ObterListaLinhasColunas()
        {
            var linhas = await _gradeLinhaService.ObterListaDeGradeLinhas();
            // The column query starts only after the row query completes, so the two reads run one
            // after the other rather than in parallel.
            var colunas = await _gradeColunaService.ObterListaDeGradeColunas();

            return LinhaColunaGradeProjection.ProjectListModelAsConversao(linhas, colunas);
        }
    }
}
