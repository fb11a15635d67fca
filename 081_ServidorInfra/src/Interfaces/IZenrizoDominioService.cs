/*
 * Declares a lifecycle contract where Start returns a Task to await, while Stop stays synchronous.
 */
using System.Threading.Tasks;

namespace Servidor.Infra.Interfaces
{
    public interface IZenrizoDominioService
    {
        Task Start();
        void Stop();
    }
}
