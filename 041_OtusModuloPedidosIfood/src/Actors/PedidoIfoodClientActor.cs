/*
 * Keeps a link between this client and a remote Akka server actor, resolved from the configured IP
 * at port 12222, and republishes the server's order and restaurant events through the
 * IEventPublisher. The actor has two behaviors, switched with Become. Conectando retries the
 * connect request after each second with no messages, until the server's connect response arrives.
 * Conectado forwards only events whose IdEmpresa matches DadosSistema.EmpresaLogada and watches
 * the server. A disconnect, a new connect request or the server's termination sends it back to
 * Conectando.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PedidosIfood.Actors
{

    public class PedidoIfoodClientActor : ReceiveActor
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly ActorSelection _server;
        private readonly string _id;

        public PedidoIfoodClientActor(IConfiguracaoClientService configuracaoClientService, IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            var configuracao = configuracaoClientService.ObterConfiguracao();

            // The path combines the system name, the configured IP, port 12222 and the server
            // actor's name.
            _server = Context.ActorSelection(new AkkaServerAddress("MelriRaAkka", configuracao.Ip, 12222, "PedidoIfoodServerActor").ToString());
            // A fresh Guid per actor instance is sent with every connect and disconnect request,
            // so the server can tell clients apart.
            _id = Guid.NewGuid().ToString();

            Conectando();
        }

        private void Conectando()
        {
            // With no message for one second, Akka delivers ReceiveTimeout, whose handler calls
            // Conectar again.
            SetReceiveTimeout(TimeSpan.FromSeconds(1));

            Receive<ConnectUserRequest>(request =>
            {
                Conectar();
            });

            Receive<ConnectUserPedidoIfoodResponse>(response =>
            {
                _eventPublisher.Publish(response);
                Become(() => Conectado(response));
            });

            Receive<ReceiveTimeout>(timeout =>
            {
                Conectar();
            });
        }

        private void Conectar()
        {
            // No request is sent while HelperObject.IsNull reports EmpresaLogada as null, so
            // retries keep going until a company is set.
            if (HelperObject.IsNull(DadosSistema.EmpresaLogada))
                return;

            _server.Tell(new ConnectUserRequest()
            {
                Id = _id,
                IdEmpresa = DadosSistema.EmpresaLogada.Id
            });
        }

        private void Conectado(ConnectUserPedidoIfoodResponse connectUserResponse)
        {
            // disable timeout while connected
            SetReceiveTimeout(null);
            // The responder is watched, so if it stops, the Terminated handler below starts a
            // reconnect.
            Context.Watch(Sender);

            Receive<AlterouStatusRestauranteEvent>(alterouStatusRestauranteEvent =>
            {
                // Events for any other company are dropped, not published.
                if (DadosSistema.EmpresaLogada.Id.Equals(alterouStatusRestauranteEvent.IdEmpresa))
                {
                    _eventPublisher.Publish(alterouStatusRestauranteEvent);
                }
            });

            Receive<NovoPedidoIfoodEvent>(novoPedidoIfoodEvent =>
            {
                if (DadosSistema.EmpresaLogada.Id.Equals(novoPedidoIfoodEvent.IdEmpresa))
                {
                    _eventPublisher.Publish(novoPedidoIfoodEvent);
                }
            });

            Receive<AtualizouPedidoIfoodEvent>(atualizouPedidoIfoodEvent =>
            {
                if (DadosSistema.EmpresaLogada.Id.Equals(atualizouPedidoIfoodEvent.IdEmpresa))
                {
                    _eventPublisher.Publish(atualizouPedidoIfoodEvent);
                }
            });

            Receive<AlteracaoEnderecoPedidoIfoodEvent>(atualizouEnderecoPedidoIfoodEvent =>
            {
                if (DadosSistema.EmpresaLogada.Id.Equals(atualizouEnderecoPedidoIfoodEvent.IdEmpresa))
                {
                    _eventPublisher.Publish(atualizouEnderecoPedidoIfoodEvent);    
                }
            });

            Receive<DisconnectUserRequest>(request =>
            {
                Desconectar();
            });

            Receive<ConnectUserRequest>(request =>
            {
                Reconectar();
            });

            Receive<Terminated>(message =>
            {
                Reconectar();
            });
        }

        private void Desconectar()
        {
            var request = new DisconnectUserRequest()
            {
                Id = _id
            };

            _server.Tell(request);
            _eventPublisher.Publish(request);

            // Conectando turns the one-second timeout back on, so connect attempts start again
            // while a company is set.
            Become(Conectando);
        }

        private void Reconectar()
        {
            // The behavior switches before the request goes out, so the server's reply is handled
            // by Conectando.
            Become(Conectando);
            Conectar();
        }
    }
}
