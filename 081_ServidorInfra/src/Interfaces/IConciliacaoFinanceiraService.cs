/*
 * Declares a lifecycle-only service contract: one Start and one Stop method, neither taking
 * arguments.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IConciliacaoFinanceiraService
    {
        void Start();
        void Stop();
    }
}
