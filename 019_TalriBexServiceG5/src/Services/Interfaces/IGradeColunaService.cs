/*
 * Contract for asynchronously fetching the list of grid columns as GradeColuna records.
 */
using TalriBex.ServiceG5.Objects.Grades;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IGradeColunaService
    {
        Task<IEnumerable<GradeColuna>> ObterListaDeGradeColunas();
    }
}
