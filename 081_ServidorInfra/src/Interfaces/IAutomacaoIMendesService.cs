/*
 * Declares a background-service contract made only of parameterless synchronous Start and Stop
 * methods.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IAutomacaoIMendesService
    {
        void Start();
        void Stop();
    }
}
