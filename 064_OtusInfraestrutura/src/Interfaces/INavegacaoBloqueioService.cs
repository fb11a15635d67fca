/*
 * Two void, argumentless calls, Bloquear and Desbloquear, so implementations keep whatever state
 * the lock needs.
 */
using Prism.Regions;

namespace Otus.Infraestrutura.Interfaces
{
    public interface INavegacaoBloqueioService
    {
        void Bloquear();
        void Desbloquear();
    }
}
