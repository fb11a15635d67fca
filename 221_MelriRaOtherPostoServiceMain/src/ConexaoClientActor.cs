/*
 * Keeps one posto connected to a remote Akka server actor and relays messages both ways between it
 * and the local event publisher. The constructor subscribes to several publisher events that are
 * forwarded to the server selection, then enters the connecting behavior, which sends
 * ConnectPostoRequest and resends it after each 8-second receive timeout. A ConnectPostoResponse
 * switches the actor to the connected behavior: it watches the responding actor, builds the
 * concentrador from the returned bombas, and then routes server replies to the publisher and the
 * concentrador. When the watched server actor terminates, the subscriptions are disposed and the
 * whole actor system is shut down.
 */
using System;
using System.Reactive.Disposables;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Other.PostoService.Infraestrutura;
using MelriRa.Other.PostoService.Infraestrutura.Events;

namespace MelriRa.Other.PostoService.Main
{
    public class ConexaoClientActor : ReceiveActor
    {
        private readonly IEventPublisher _eventPublisher;

        private readonly Infraestrutura.PostoService _postoService;
        private ActorSelection _server;
        private bool _conectado;
        private readonly CompositeDisposable _compositeDisposable;

        public ConexaoClientActor(IEventPublisher eventPublisher, Infraestrutura.PostoService postoService)
        {
            _eventPublisher = eventPublisher;
            _postoService = postoService;
            // The forwarding handlers use _server, which Criar assigns when Conectando runs at the
            // end of this constructor; disposing this composite ends every subscription made here.
            _compositeDisposable = new CompositeDisposable(eventPublisher
                .GetEvent<AbastecimentoValidoRequest>(
                    x => { _server.Tell(x); }),
                _eventPublisher
                .GetEvent<RemoverQuebraContinuidadeEncerranteRequest>(
                    x => { _server.Tell(x); }),
                _eventPublisher
                .GetEvent<TornarAbastecimentosPendentesRequest>(
                    x => { _server.Tell(x); }),
                _eventPublisher
                .GetEvent<AbastecimentosRequestEvent>(PostoServiceOnAdicionouAbastecimentos),
                _eventPublisher
                .GetEvent<NotificouSituacaoComunicacaoBicoResponse>(
                    x => { _server.Tell(x); }),
                _eventPublisher
                .GetEvent<PerdeuComunicacaoTotalResponse>(
                    x => { _server.Tell(x); }),
                _eventPublisher
                .GetEvent<RetornouComunicacaoTotalResponse>(
                    x => { _server.Tell(x); }));

            Conectando();
        }

        private void PostoServiceOnAdicionouAbastecimentos(AbastecimentosRequestEvent abastecimentosRequestEvent)
        {
            // Batches raised before the connection is confirmed are dropped here rather than
            // queued in this actor.
            if (!_conectado)
            {
                return;
            }

            // One NovoAbastecimentoRequest is sent per abastecimento, so a batch of 3 produces 3
            // separate server messages, each tagged with the posto's IdEmpresa.
            foreach (var abastecimento in abastecimentosRequestEvent.Abastecimentos)
            {
                _server.Tell(new NovoAbastecimentoRequest(_postoService.IdEmpresa, abastecimento));
            }
        }

        private void Conectando()
        {
            // Any message resets this 8-second timer, so ReceiveTimeout fires only after 8 seconds
            // with no message, and each firing triggers a new connection attempt.
            SetReceiveTimeout(TimeSpan.FromSeconds(8));
            Receive<ConnectPostoResponse>(response =>
            {
                // Become replaces this behavior with the handlers registered in Conectado, so
                // later ConnectPostoResponse and ReceiveTimeout messages are no longer handled
                // here.
                Become(() => Conectado(response));
            });
            Receive<ReceiveTimeout>(response =>
            {

                _eventPublisher.Publish(new TentandoConexaoServidor());

                Conectar();
            });
            Criar();
        }

        private void Criar()
        {
            _server = Context.ActorSelection(
                new AkkaServerAddress("MelriRaAkka", _postoService.IpServidor, 12222, "PostoServerActorWcf").ToString());
            Conectar();
        }

        private void Conectar()
        {
            // The posto service is told it is disconnected before every request, including
            // retries, so it reflects the state until a response arrives.
            _conectado = false;
            _postoService.SetarConexaoComServidor(_conectado);
            _server.Tell(new ConnectPostoRequest(_postoService.IdEmpresa));
        }
        private void CriarConcentrador(ConnectPostoResponse connectPostoResponse)
        {
            try
            {
                // Any exception while building the concentrador is discarded, so the rest of
                // Conectado still runs.
                _postoService.CriarConcentrador(connectPostoResponse.Bombas);
            }
            catch (Exception)
            {
            }
        }

        public void Conectado(ConnectPostoResponse connectPostoResponse)
        {
            // Clearing the timeout stops the retry loop once connected; loss of the server is
            // instead detected through the watch below.
            SetReceiveTimeout(null);
            // Sender here is the actor that replied with ConnectPostoResponse, so its termination
            // produces the Terminated message handled below.
            Context.Watch(Sender);
            Receive<NovoAbastecimentoResponse>(response =>
            {
                _eventPublisher.Publish(response);
                // A locally held abastecimento is removed only once the server acknowledges it
                // with a response carrying its Id.
                _postoService.RemoverAbastecimento(response.Abastecimento.Id);
            });

            Receive<AbastecimentoValidoResponse>(response =>
            {
                _eventPublisher.Publish(response);
            });

            Receive<RemoverAbastecimentosRequest>((response) => _eventPublisher.Publish(response));
            Receive<AdicionarAbastecimentosRequest>((response) => { _eventPublisher.Publish(response); });

            Receive<QuebraContinuidadeEncerranteResponse>(response =>
            {
                _postoService.Concentrador.BloquearBico(response.IdBico);
                _eventPublisher.Publish(response);
            }
            );

            Receive<RemoverQuebraContinuidadeEncerranteResponse>(response =>
            {
                _postoService.Concentrador.LiberarBico(response.IdBico);
                _eventPublisher.Publish(response);
            });

            Receive<RemoverAbastecimentoRepetidoRequest>(response => {
            _postoService.Concentrador.RemoverAbastecimentoRepetido(response.Abastecimento);
                });
            Receive<Terminated>(terminated =>
            {
                _compositeDisposable.Dispose();
                _eventPublisher.Publish(new SemComunicacaoComServidor());
                // Terminating the actor system is what leads PostoClientActorSystem to rebuild the
                // system and create a new connection actor.
                Context.System.Terminate();
            });
            Receive<DisconnectPostoRequest>(x => {
                _compositeDisposable.Dispose();
            
			});
            _eventPublisher.Publish(new ComunicouComServidor());
            CriarConcentrador(connectPostoResponse);
            // Marked connected only after the concentrador is created; from here on, abastecimento
            // batches are forwarded instead of dropped.
            _conectado = true;
            _postoService.SetarConexaoComServidor(_conectado);
            _postoService.CarregarAbastecimentosDaPasta();
        }
    }
}
