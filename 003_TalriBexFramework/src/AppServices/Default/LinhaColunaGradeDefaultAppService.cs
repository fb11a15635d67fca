/*
 * Implements ILinhaColunaGradeAppService with an already-completed task holding an empty
 * LinhaColunaConversao sequence, the same result on every call with no waiting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.Grades;

namespace TalriBex.Framework.AppServices.Default
{
    public class LinhaColunaGradeDefaultAppService : ILinhaColunaGradeAppService
    {
        public Task<IEnumerable<LinhaColunaConversao>> ObterListaLinhasColunas()
        {
            return Task.FromResult(Enumerable.Empty<LinhaColunaConversao>());
        }
    }
}
