/*
 * Answers each ConnectRequest with a ConnectResponse sent back to the requester, with itself as
 * sender. It keeps no state and handles no other message type.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class WcfServerActor : ReceiveActor
    {
        public WcfServerActor()
        {
            Receive<ConnectRequest>(request =>
            {
                Sender.Tell(new ConnectResponse("Conexão estabelecida com sucesso"), Self);
            });
        }
    }
}
