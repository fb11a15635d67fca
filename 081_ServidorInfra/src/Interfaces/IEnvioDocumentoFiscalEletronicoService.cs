/*
 * Declares a lifecycle service contract: parameterless void Start and Stop, nothing else exposed
 * to callers.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IEnvioDocumentoFiscalEletronicoService
    {
        void Start();
        void Stop();
    }
}
