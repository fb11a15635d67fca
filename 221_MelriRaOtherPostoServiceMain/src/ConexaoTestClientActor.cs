/*
 * Checks whether a posto server at a given IP can be reached, using a one-shot typed actor that
 * forwards the test request and stops after publishing either the server's reply or a
 * no-connection event.
 */
using System;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Other.PostoService.Infraestrutura.Events;

namespace MelriRa.Other.PostoService.Main
{
    public class ConexaoTestClientActor : TypedActor,
        IHandle<ConnectPostoTestRequest>,
        IHandle<ConnectPostoTestResponse>,
        IHandle<ReceiveTimeout>
    {
        private readonly IEventPublisher _eventPublisher;
        public ConexaoTestClientActor(IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            // The 5-second window restarts with every message received, so the timeout fires only
            // after 5 silent seconds.
            SetReceiveTimeout(TimeSpan.FromSeconds(5));
        }

        public void Handle(ConnectPostoTestRequest message)
        {
            var server = Context.ActorSelection(
                new AkkaServerAddress("MelriRaAkka", message.Ip, 12222, "PostoServerActorTestConnection").ToString());
            // Passing Self as sender routes the server's ConnectPostoTestResponse back to this
            // actor's Handle method.
            server.Tell(message, Self);
        }

        public void Handle(ConnectPostoTestResponse message)
        {
            _eventPublisher.Publish(message);
            Context.Stop(Self);
        }

        public void Handle(ReceiveTimeout message)
        {
            _eventPublisher.Publish(new PostoTesteSemConexaoServidor());
            // On timeout, the actor stops itself as well, so each test uses the actor only once.
            Context.Stop(Self);
        }
    }
}
