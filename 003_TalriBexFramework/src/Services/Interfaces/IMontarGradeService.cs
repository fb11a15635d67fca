/*
 * Pairs the async build of Persistent<Grade> wrappers with their async save. The output of one
 * matches the input of the other.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarGradeService
    {
        Task<IEnumerable<Persistent<Grade>>> MontarListaGrades();
        Task SalvarListaGrades(IEnumerable<Persistent<Grade>> grades);
    }
}
