/*
 * Keeps a connection to a remote fiscal-coupon server actor and relays work through it. The actor
 * starts in a connecting behavior that asks the subclass to resolve Server and send a
 * ConnectRequest, and it retries whenever five seconds pass without a message. A ConnectResponse
 * is published and switches the actor to the connected behavior, which forwards the three request
 * types to Server and publishes each response or error. On Terminated it returns to connecting,
 * which registers the retry loop again.
 */
using System;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Actors
{
    public abstract class CfeClientActor : ReceiveActor
    {
        protected readonly IConfiguracaoClientService ConfiguracaoClientService;
        private readonly IEventPublisher _eventPublisher;
        protected ActorSelection Server;

        protected CfeClientActor(IConfiguracaoClientService configuracaoClientService, IEventPublisher eventPublisher)
        {
            ConfiguracaoClientService = configuracaoClientService;
            _eventPublisher = eventPublisher;

            Conectando();
        }

        private void Conectando()
        {
            // Any five idle seconds before a ConnectResponse deliver a ReceiveTimeout, and the
            // handler below then calls CriarServer again.
            SetReceiveTimeout(TimeSpan.FromSeconds(5));

            Receive<ConnectResponse>(r =>
            {
                _eventPublisher.Publish(r);
                Become(Conectado);
            });

            Receive<ReceiveTimeout>(r => { CriarServer(); });
            // The first attempt goes out at once instead of waiting for the first timeout.
            CriarServer();
        }

        /// <summary>
        /// This is called from the base constructor, so it runs before any subclass constructor
        /// body. Server must be assigned here, because the connected handlers forward requests
        /// through it.
        /// </summary>
        protected abstract void CriarServer();

        private void Conectado()
        {
            // This clears the retry timer; without it, idle periods while connected would keep
            // re-sending ConnectRequest.
            SetReceiveTimeout(null);
            ConsultarStatus();
            EnviarDadosVenda();
            CancelarUltimaVenda();

            Receive<ErroCFeResponse>(r => _eventPublisher.Publish(r));
            Receive<FalhaCFeResponse>(r => _eventPublisher.Publish(r));
            Receive<ErroCFeCancResponse>(r => _eventPublisher.Publish(r));

            // Become replaces the whole connected behavior, so requests arriving before the next
            // ConnectResponse are not forwarded.
            Receive<Terminated>(ack => { Become(Conectando); });
        }

        private void ConsultarStatus()
        {
            Receive<ConsultarStatusRequest>(r => Server.Tell(r));
            Receive<ConsultarStatusResponse>(r => _eventPublisher.Publish(r));
        }

        private void EnviarDadosVenda()
        {
            Receive<EnviarDadosVendaRequest>(r => Server.Tell(r));
            Receive<EnviarDadosVendaResponse>(r => _eventPublisher.Publish(r));
        }

        private void CancelarUltimaVenda()
        {
            Receive<CancelarUltimaVendaRequest>(r => Server.Tell(r));
            Receive<CancelarUltimaVendaResponse>(r => _eventPublisher.Publish(r));
        }
    }

    public class SatClientActor : CfeClientActor
    {
        public SatClientActor(IConfiguracaoClientService configuracaoClientService,
            IEventPublisher eventPublisher)
            : base(configuracaoClientService, eventPublisher)
        {
        }

        protected override void CriarServer()
        {
            var configuracaoSat = ConfiguracaoClientService.ObterConfiguracao()?.Sat;

            // Without this configuration nothing is sent and Server keeps its previous value. The
            // five-second timeout then fires again, so the actor keeps polling until a
            // configuration appears.
            if (configuracaoSat == null)
                return;

            Server = Context.ActorSelection(new AkkaServerAddress("MelriRaSat", configuracaoSat.Ip, 12225, "SatServerActor").ToString());

            Server.Tell(new ConnectRequest { Ip = configuracaoSat.Ip });
        }
    }

    public class MfeClientActor : CfeClientActor
    {
        public MfeClientActor(IConfiguracaoClientService configuracaoClientService,
            IEventPublisher eventPublisher)
            : base(configuracaoClientService, eventPublisher)
        {
        }

        protected override void CriarServer()
        {
            var configuracaoMfe = ConfiguracaoClientService.ObterConfiguracao()?.Mfe;

            if (configuracaoMfe == null)
                return;

            // This uses the same system name, port 12225 and actor name as SatClientActor; only
            // the IP comes from the Mfe section.
            Server = Context.ActorSelection(new AkkaServerAddress("MelriRaSat", configuracaoMfe.Ip, 12225, "SatServerActor").ToString());

            Server.Tell(new ConnectRequest { Ip = configuracaoMfe.Ip });
        }
    }
}
