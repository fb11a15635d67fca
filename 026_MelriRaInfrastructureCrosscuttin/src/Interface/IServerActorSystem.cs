/*
 * Server-side actor-system contract that reports whether the service started and offers actor
 * creation, reload and shutdown.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IServerActorSystem : IActorSystem
    {
        bool ServicoIniciado { get; }

        void CriarAtores();
        void Reload();
        void Finalizar();
    }
}
