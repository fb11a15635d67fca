/*
 * Declares an asynchronous call returning LinhaColunaConversao items, a type from the same Grades
 * namespace as GradeConversao.
 */
using TalriBex.Framework.Models.Cadastros.Grades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ILinhaColunaGradeAppService
    {
        Task<IEnumerable<LinhaColunaConversao>> ObterListaLinhasColunas();
    }
}
