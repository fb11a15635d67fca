/*
 * Client actor that registers this terminal with a remote server actor and forwards order-item
 * updates from it to the local event publisher. It starts in Conectando and sends a connect
 * request. It resends that request after each five seconds without a message. On ConnectResponse
 * it switches to Conectado, and when the watched server terminates it returns to Conectando.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Akka.Actor;
using Otus.Infraestrutura.Models;
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace Otus.Modulo.PainelPedidos.Actors
{
    public class RestauranteClientActor : ReceiveActor
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly ActorSelection _server;
        private readonly string _id;

        public RestauranteClientActor(IConfiguracaoClientService configuracaoClientService, IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            var ipServidor = configuracaoClientService.ObterConfiguracao().Ip;
            // The server path combines the configured IP with a fixed system name, port 12222 and
            // actor name. Messages to the selection only arrive once that remote actor is
            // reachable.
            _server = Context.ActorSelection(new AkkaServerAddress("MelriRaAkka", ipServidor, 12222, "RestauranteServerActor").ToString());
            // _id is a fresh GUID for each actor instance. It is sent with every connect request
            // and in reply to string messages.
            _id = Guid.NewGuid().ToString();

            Conectando();
        }

        private void Conectando()
        {
            SetReceiveTimeout(TimeSpan.FromSeconds(5));

            Receive<ConnectResponse>(response =>
            {
                Become(Conectado);
            });

            Receive<ReceiveTimeout>(r =>
            {
                Conectar();
            });

            Conectar();
        }

        public void Conectado()
        {
            SetReceiveTimeout(null);

            // Become runs Conectado inside the ConnectResponse handler, so Sender here is the
            // server that answered. Watching it is what delivers Terminated.
            Context.Watch(Sender);

            Receive<AtualizarItensPedidosRequest>(request =>
            {
                _eventPublisher.Publish(request);
            });

            Receive<string>(request =>
            {
                _server.Tell(_id);
            });

            Receive<Terminated>(message =>
            {
                // Re-entering Conectando restores the five-second timeout and sends a new connect
                // request at once.
                Become(Conectando);
            });
        }

        private void Conectar()
        {
            _server.Tell(new ConnectRestauranteRequest(DadosSistema.EmpresaLogada.Id, _id));
        }
    }
}
