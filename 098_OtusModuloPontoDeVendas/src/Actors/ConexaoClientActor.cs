/*
 * Keeps a client-side link to a remote server actor and publishes events when the link is gained
 * or lost. It starts in Conectando, which sends a ConnectRequest and resends it after each silent
 * second. A ConnectResponse switches it to Conectado, which watches the responder and goes back to
 * Conectando when that actor terminates.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Modulo.PontoDeVendas.Events;
using System;

namespace Otus.Modulo.PontoDeVendas.Actors
{
    public class ConexaoClientActor : ReceiveActor
    {
        private readonly IEventPublisher _eventPublisher;

        private readonly ActorSelection _server;

        public ConexaoClientActor(IEventPublisher eventPublisher, IConfiguracaoClientService configuracaoClientService)
        {
            _eventPublisher = eventPublisher;
            var ip = configuracaoClientService.ObterConfiguracao().Ip;
            // Only the IP comes from configuration; the system name, port 12222 and actor name are
            // fixed.
            _server = Context.ActorSelection(new AkkaServerAddress("MelriRaAkka", ip, 12222, "WcfServerActor").ToString());
            Conectando();
        }

        private void Conectando()
        {
            SetReceiveTimeout(TimeSpan.FromSeconds(1));
            Receive<ConnectResponse>(response => { Become(Conectado); });

            // The receive timeout fires after one second with no message, so an unanswered request
            // publishes a lost-communication event and is resent every second.
            Receive<ReceiveTimeout>(r => {
                _eventPublisher.Publish(new SemComunicacaoServidorEvent());
                Conectar();
            });
            Conectar();
        }

        public void Conectado()
        {
            // Clearing the timeout stops the retry loop; Become replaced the handlers, so only
            // Terminated is handled in this state.
            SetReceiveTimeout(default(TimeSpan?));
            // Sender is the actor that sent the ConnectResponse, because Conectado runs while that
            // message is being handled.
            Context.Watch(Sender);
            _eventPublisher.Publish(new ComunicandoServidorEvent());
            Receive<Terminated>(message =>
            {
                _eventPublisher.Publish(new SemComunicacaoServidorEvent());
                Become(Conectando);
            });
        }

        private void Conectar()
        {
            _server.Tell(new ConnectRequest());
        }

        private void ServidorTerminado(Terminated message)
        {
            _eventPublisher.Publish(new SemComunicacaoServidorEvent());
            Become(Conectando);
        }
    }
}
