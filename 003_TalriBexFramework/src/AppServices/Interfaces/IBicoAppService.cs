/*
 * Declares an asynchronous fetch of every BicoConversao record as one sequence.
 */
using TalriBex.Framework.Models.Cadastros.Bicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IBicoAppService
    {
        Task<IEnumerable<BicoConversao>> ObterListaDeBicos();
    }
}
