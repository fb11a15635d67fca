/*
 * Contract for asynchronously fetching the list of grids as Grade records.
 */
using TalriBex.ServiceG5.Objects.Grades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IGradeService
    {
        Task<IEnumerable<Grade>> ObterListaDeGrades();
    }
}
