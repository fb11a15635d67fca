/*
 * Declares the async build and save of LinhaColuna entries, taken from the same domain namespace
 * as Grade. Both methods use the Persistent wrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarLinhaColunaGradeService
    {
        Task<IEnumerable<Persistent<LinhaColuna>>> MontarListaLinhasColunas();
        Task SalvarListaLinhasColunas(IEnumerable<Persistent<LinhaColuna>> linhasColunas);
    }
}
