/*
 * Declares an asynchronous call that returns a sequence of GradeConversao items.
 */
using TalriBex.Framework.Models.Cadastros.Grades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IGradeAppService
    {
        Task<IEnumerable<GradeConversao>> ObterListaDeGrades();
    }
}
