/*
 * Declares a contract with a single parameterless asynchronous operation that callers await as a
 * plain Task.
 */
using System.Threading.Tasks;

namespace Servidor.Infra.Interfaces
{
    public interface IAtivarPortalContadorService
    {
        Task AtivarPortalContadorAsync();
    }
}
