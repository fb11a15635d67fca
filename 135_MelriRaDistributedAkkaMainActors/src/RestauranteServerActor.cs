/*
 * Keeps a registry of restaurant client actors, keyed by Id and tagged with an IdEmpresa, and
 * forwards each AtualizarItensPedidosRequest event from the event publisher to every registered
 * client whose IdEmpresa matches the request. A client registers by sending
 * ConnectRestauranteRequest, which replaces any earlier entry with the same Id and is answered
 * with a ConnectResponse. A plain string message is taken as an Id to unregister. The registry is
 * a concurrent dictionary because the event callback is invoked by the publisher, not through this
 * actor's mailbox.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Logging;
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class RestauranteServerActor : ReceiveActor
    {
        private readonly ConcurrentDictionary<string, RestauranteClient> _clients = new ConcurrentDictionary<string, RestauranteClient>();

        public RestauranteServerActor(IEventPublisher eventPublisher)
        {
            eventPublisher.GetEvent<AtualizarItensPedidosRequest>(request =>
            {
                // The filter runs lazily while the loop enumerates, so a client with another
                // IdEmpresa is never told.
                var clients = _clients.Values.Where(x => x.IdEmpresa.Equals(request.IdEmpresa));

                foreach (var client in clients)
                {
                    client.Actor.Tell(request);
                }
            });

            Receive<ConnectRestauranteRequest>(request =>
            {
                AdicionarClient(request, Sender);
                Sender.Tell(new ConnectResponse("Conexão estabelecida com sucesso 'Restaurante Server Actor'."), Self);
            });

            Receive<string>(request =>
            {
                RemoverClient(request);
            });
        }

        private void AdicionarClient(ConnectRestauranteRequest connectRestauranteRequest, IActorRef actorRef)
        {
            try
            {
                // TryAdd does not overwrite an existing key, so without this removal a
                // reconnecting client would keep its old actor reference.
                RemoverClient(connectRestauranteRequest.Id);

                var restauranteClient = new RestauranteClient(
                    connectRestauranteRequest.Id,
                    connectRestauranteRequest.IdEmpresa,
                    actorRef
                );
                _clients.TryAdd(connectRestauranteRequest.Id, restauranteClient);
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Falha ao adicionar cliente RestauranteServerActor", ex);
            }
        }

        private void RemoverClient(string id)
        {
            try
            {
                // FirstOrDefault yields null when no key matches, which the next check treats as
                // absent, as it does an empty Id.
                var existe = _clients.Keys.FirstOrDefault(x => x.Equals(id));
                if (string.IsNullOrEmpty(existe))
                {
                    return;
                }

                _clients.TryRemove(existe, out var clientActor);
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Falha ao remover cliente RestauranteServerActor", ex);
            }
        }
    }

    /// <summary>
    /// Immutable record of one registered client: its Id, its IdEmpresa used for filtering, and the
    /// actor that receives forwarded requests.
    /// </summary>
    public class RestauranteClient
    {
        public RestauranteClient(string id, string idEmpresa, IActorRef actor)
        {
            Id = id;
            IdEmpresa = idEmpresa;
            Actor = actor;
        }
        public string Id { get; }

        public string IdEmpresa { get; }

        public IActorRef Actor { get; }
    }
}
