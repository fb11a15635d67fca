/*
 * Declares a service contract limited to parameterless Start and Stop calls, both synchronous with
 * no result.
 */
namespace Servidor.Infra.Interfaces
{
    public interface ICompartilhamentoWhatsAppService
    {
        void Start();
        void Stop();
    }
}
