/*
 * Contract for asynchronously obtaining a single Emitente, with no parameters.
 */
using System.Threading.Tasks;
using TalriBex.ServiceRalnora.Objects.Estoques;

namespace TalriBex.ServiceRalnora.Services.Interfaces
{
    public interface IEmitenteService
    {
        Task<Emitente> ObterEmitente();
    }
}
