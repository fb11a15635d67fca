/*
 * Declares one parameterless async call that yields a single Emitente object.
 */
using TalriBex.IxdeTor.Objects;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IEmitenteService
    {
        Task<Emitente> ObterEmitente();
    }
}
