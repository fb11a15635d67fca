/*
 * Bridges the event publisher and one connected SAT server actor. EnviarDadosVendaRequest events
 * go to the actor that last sent ConnectRequest; if none is connected, an ErroCFeResponse is
 * published instead. EnviarDadosVendaResponse, ErroCFeResponse and FalhaCFeResponse replies are
 * republished unchanged. The connected actor is watched, so its termination clears the reference.
 */
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Distributed.Akka.Main.Actors
{
    public class SatServerActorWcf : ReceiveActor
    {
        IActorRef _servidorSat;

        public SatServerActorWcf(IEventPublisher eventPublisher)
        {
            eventPublisher.GetEvent<EnviarDadosVendaRequest>(enviarDadosVendaRequest =>
            {
                if (HelperObject.IsNull(_servidorSat))
                {
                    eventPublisher.Publish(new ErroCFeResponse("Serviço do S@t não está iniciado!"));
                    return;
                }

                _servidorSat.Tell(enviarDadosVendaRequest);
            });

            Receive<ConnectRequest>(r =>
            {
                // A later ConnectRequest replaces the previous actor, so only the most recent
                // connection receives requests.
                _servidorSat = Sender;

                Context.Watch(Sender);

                Sender.Tell(new ConnectResponse("Conectado com o SatServerActorWcf"), Self);
            });

            Receive<EnviarDadosVendaResponse>(r =>
            {
                eventPublisher.Publish(r);
            });

            Receive<ErroCFeResponse>(r =>
            {
                eventPublisher.Publish(r);
            });

            Receive<FalhaCFeResponse>(r =>
            {
                eventPublisher.Publish(r);
            });

            // The Terminated message comes from the watch, and any such message clears the
            // reference.
            Receive<Terminated>(x => { _servidorSat = null; });
        }
    }
}
