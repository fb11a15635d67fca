/*
 * Declares a service contract exposing only void, parameterless Start and Stop methods.
 */
namespace Servidor.Infra.Interfaces
{
    public interface INotificacaoEcommerceService
    {
        void Start();
        void Stop();
    }
}
