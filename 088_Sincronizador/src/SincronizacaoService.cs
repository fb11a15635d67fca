/*
 * Topshelf service control that starts the client actor system on service start and finalizes its
 * actor on stop.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using NLog;
using Topshelf;

namespace Sincronizador
{
    public class SincronizacaoService : ServiceControl
    {
        private readonly SincronizacaoClientActorSystem _actorSystem;
        private readonly Logger _logger;

        public SincronizacaoService(IClientActorSystem actorSystem, Logger logger)
        {
            // The container registers a SincronizacaoClientActorSystem as IClientActorSystem, so
            // this cast yields that instance.
            _actorSystem = actorSystem as SincronizacaoClientActorSystem;
            _logger = logger;
        }

        public bool Start(HostControl hostControl)
        {
            // Start errors are only logged. Start still returns true, so Topshelf treats the
            // service as running.
            try
            {
                _actorSystem.Iniciar();
            }

            catch (System.Exception ex)
            {
                _logger.Error(ex);
            }

            return true;
        }

        public bool Stop(HostControl hostControl)
        {
            // Finalizes the current actor. Stop always reports success.
            _actorSystem.Finalizar();

            return true;
        }
    }
}
