/*
 * Declares one parameterless async call that yields a single Receber object.
 */
using TalriBex.IxdeTor.Objects;
using System.Threading.Tasks;

namespace TalriBex.IxdeTor.Services.Interfaces
{
    public interface IReceberService
    {
        Task<Receber> ObterReceber();
    }
}
