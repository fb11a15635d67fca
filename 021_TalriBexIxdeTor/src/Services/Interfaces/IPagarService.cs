/*
 * Declares one parameterless async call that yields a single Pagar object.
 */
using TalriBex.IxdeTor.Objects;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IPagarService
    {
        Task<Pagar> ObterPagar();
    }
}
