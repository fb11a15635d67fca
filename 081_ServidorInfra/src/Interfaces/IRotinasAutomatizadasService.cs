/*
 * Declares a service contract whose entire surface is parameterless Start and Stop methods.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IRotinasAutomatizadasService
    {
        void Start();
        void Stop();
    }
}
