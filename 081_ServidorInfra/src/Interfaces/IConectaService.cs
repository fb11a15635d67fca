/*
 * Declares a service contract whose whole surface is a synchronous Start paired with Stop.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IConectaService
    {
        void Start();
        void Stop();
    }
}
