/*
 * Contract for asynchronously fetching one Emitente, unlike the list-returning services beside it.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IEmitenteService
    {
        Task<Emitente> ObterEmitente();
    }
}
