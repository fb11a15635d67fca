/*
 * Forwards restaurant-status and order events from the event publisher to connected client actors,
 * but only to clients registered for the event's company. A ConnectUserRequest stores the sender
 * under its Id and replies with the open/closed flag, and a DisconnectUserRequest drops the
 * client. The event callbacks and the message handlers share the client dictionary and one flag,
 * which holds the last status received for any company.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class PedidoIfoodServerActor : ReceiveActor
    {
        private bool _restauranteAberto;

        public PedidoIfoodServerActor(IEventPublisher eventPublisher)
        {
            eventPublisher.GetEvent<AlterouStatusRestauranteEvent>().Subscribe(alterouStatusRestauranteEvent =>
            {
                _restauranteAberto = alterouStatusRestauranteEvent.Aberto;

                foreach (var puser in _clientes.Values.Where(x => x.EmpresaReferencia.Equals(alterouStatusRestauranteEvent.IdEmpresa)))
                    puser.ActorRef.Tell(alterouStatusRestauranteEvent); 
            });

            eventPublisher.GetEvent<NovoPedidoIfoodEvent>().Subscribe(novoPedidoIfoodEvent =>
            {
                // Takes the first match in dictionary enumeration order. It is null only when no
                // client matches, and then the loop below never runs.
                var clienteMaisAntigo = _clientes.Values.FirstOrDefault(client => client.EmpresaReferencia.Equals(novoPedidoIfoodEvent.IdEmpresa));

                // Each matching client gets the event with SetarPodeConfirmarAutomaticamente true
                // only for the client chosen above. With two clients of one company, exactly one
                // receives true.
                foreach (var pUser in _clientes.Values.Where(x => x.EmpresaReferencia.Equals(novoPedidoIfoodEvent.IdEmpresa)))
                    pUser.ActorRef.Tell(novoPedidoIfoodEvent.SetarPodeConfirmarAutomaticamente(clienteMaisAntigo.Id.Equals(pUser.Id)));
            });

            eventPublisher.GetEvent<AtualizouPedidoIfoodEvent>().Subscribe(atualizouPedidoIfoodEvent =>
            {
                foreach (var puser in _clientes.Values.Where(x => x.EmpresaReferencia.Equals(atualizouPedidoIfoodEvent.IdEmpresa)))
                    puser.ActorRef.Tell(atualizouPedidoIfoodEvent);
            });

            eventPublisher.GetEvent<AlteracaoEnderecoPedidoIfoodEvent>().Subscribe(alteracaoEnderecoPedidoIfoodEvent =>
            {
                foreach (var puser in _clientes.Values.Where(x => x.EmpresaReferencia.Equals(alteracaoEnderecoPedidoIfoodEvent.IdEmpresa)))
                    puser.ActorRef.Tell(alteracaoEnderecoPedidoIfoodEvent);
            });

            Receive<ConnectUserRequest>(request =>
            {
                AdicionarCliente(request, Sender);

                // The reply is sent even when an empty Id meant the client was not registered.
                Sender.Tell(new ConnectUserPedidoIfoodResponse { RestauranteAberto = _restauranteAberto }, Self);
            });
            Receive<DisconnectUserRequest>(request => RemoverCliente(request.Id));
        }

        #region [ClientFields]

        /// <summary>
        /// Keyed by client Id, so one company may have many clients but each Id maps to one actor
        /// reference.
        /// </summary>
        private readonly ConcurrentDictionary<string, PedidoIfoodClient> _clientes = new ConcurrentDictionary<string, PedidoIfoodClient>();

        #endregion [ClientFields]      

        #region [ClientMethods]

        private void AdicionarCliente(ConnectUserRequest connectUserRequest, IActorRef actorRef)
        {
            if (string.IsNullOrEmpty(connectUserRequest.Id))
                return;

            // Removing first lets a reconnect with the same Id replace the stored actor reference,
            // since TryAdd alone would keep the old one and return false.
            RemoverCliente(connectUserRequest.Id);
            var client = new PedidoIfoodClient(actorRef, connectUserRequest.Id, connectUserRequest.IdEmpresa);
            _clientes.TryAdd(connectUserRequest.Id, client);
        }

        private void RemoverCliente(string id)
        {
            if (string.IsNullOrEmpty(id))
                return;

            try
            {
                PedidoIfoodClient client;
                // TryRemove returns false and changes nothing when the Id is absent, so a repeated
                // disconnect has no effect.
                _clientes.TryRemove(id, out client);
            }
            catch (Exception)
            {
            }
        }

        #endregion [ClientMethods]
    }

    public class PedidoIfoodClient
    {        
        public PedidoIfoodClient(IActorRef actorRef, string id, string empresaReferencia)
        {
            ActorRef = actorRef;
            Id = id;            
            EmpresaReferencia = empresaReferencia;
        }

        public IActorRef ActorRef { get; }

        public string Id { get; }

        public string EmpresaReferencia { get; }
    }
}
