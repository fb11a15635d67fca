/*
 * An Akka actor sits between point-of-sale client actors and the station service. It turns
 * incoming request messages into calls on _postoService or its Concentrador, and relays events
 * from the publisher to every actor in _postoService.ActorRefClients. The constructor subscribes
 * to events before it registers message handlers. It keeps the subscriptions in two
 * CompositeDisposable fields that Dispose releases. A client that connects is watched, so its
 * Terminated message reaches the service and lets it drop that client.
 */
using System.Linq;
using System.Reactive.Disposables;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Other.PostoService.Infraestrutura;
using System;
using System.Reactive.Disposables;

namespace MelriRa.Other.PostoService.Main
{
    public class PostoServerActor : ReceiveActor, IDisposable
    {
        private readonly Infraestrutura.PostoService _postoService;
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Holds the subscriptions made in AssinarEventosPostoClientWcf; set once in the
        /// constructor and released in Dispose.
        /// </summary>
        private CompositeDisposable _compositeDisposableWcf;
        /// <summary>
        /// Holds the subscriptions made in AssinarEventosConcentrador; released in Dispose together
        /// with the other group.
        /// </summary>
        private CompositeDisposable _compositeDisposableConcentrador;

        public PostoServerActor(IEventPublisher eventPublisher, Infraestrutura.PostoService postoService)
        {
            _postoService = postoService;
            _eventPublisher = eventPublisher;
            AssinarEventosPostoClientWcf();
            AssinarEventosConcentrador();

            // Sender is only meaningful while a message is being handled, which is why the
            // connection is handled here and not from an event callback.
            Receive<ConnectPontoDeVendaPostoServiceRequest>(message => { ConectarPontoDeVenda(message); });
            Receive<RemoverAbastecimentosRequest>(message =>
            {
                RemoverAbastecimento(message);
            });
            Receive<AtualizarPrecosRequest>(message =>
            {
                AtualizarPrecos(message);
            });
            // Preset, authorize and stop go straight to the controller by nozzle id, and no reply
            // is sent to the asker.
            Receive<PresetRequest>(message =>
            {
                _postoService.Concentrador.DefinirPreset(message.IdBico, message.Valor);
            });
            Receive<AutorizarAbastecimentoRequest>(message =>
            {
                _postoService.Concentrador.AutorizarAbastecimento(message.IdBico);
            });
            Receive<PararAbastecimentoRequest>(message =>
            {
                _postoService.Concentrador.PararAbastecimento(message.IdBico);
            });
            Receive<BicoSemComunicacaoRequest>(message =>
            {
                // The reply goes to every connected client, not only the sender, and
                // ObterBicosSemComunicacao is called once per client.
                foreach (var item in _postoService.ActorRefClients)
                {
                    item.Tell(new BicoSemComunicacaoResponse(_postoService.ObterBicosSemComunicacao()));
                }
            });

            Receive<AbastecimentoValidoRequest>(message =>
            {
                _postoService.GerarAbastecimentoValido(message);
            });

            Receive<RemoverQuebraContinuidadeEncerranteRequest>(message =>
            {
                _postoService.RemoverQuebraContinuidadeEncerrante(message);
            });

            Receive<TornarAbastecimentosPendentesRequest>(message =>
            {
                _postoService.TornarAbastecimentosPendentes(message);
            });

            // Sender is passed so the service can tell which client left.
            Receive<DisconnectPontoDeVendaPostoServiceRequest>(message => { _postoService.OnPontoDeVendaDesconectado(message, Sender); });
            // Terminated arrives only for actors watched in ConectarPontoDeVenda.
            Receive<Terminated>(x => _postoService.OnPontoDeVendaTerminated(x.ActorRef));
        }

        private void AssinarEventosPostoClientWcf()
        {
            // Each handler reads ActorRefClients when the event fires, so clients that connect
            // later also receive later events.
            _compositeDisposableWcf = new CompositeDisposable(
                 _eventPublisher.GetEvent<NovoAbastecimentoResponse>(novoAbastecimento =>
                 {
                     foreach (var item in _postoService.ActorRefClients)
                     {
                         item.Tell(novoAbastecimento);
                     }
                 })
                , _eventPublisher.GetEvent<AbastecimentoValidoResponse>(abastecimentoValido =>
                {
                    foreach (var item in _postoService.ActorRefClients)
                    {
                        item.Tell(abastecimentoValido);
                    }
                }),
                _eventPublisher.GetEvent<QuebraContinuidadeEncerranteResponse>(quebraContinuidadeEncerrante =>
                {
                    foreach (var quebra in _postoService.ActorRefClients)
                    {
                        quebra.Tell(quebraContinuidadeEncerrante);
                    }
                }),
                _eventPublisher.GetEvent<RemoverQuebraContinuidadeEncerranteResponse>(removerQuebraContinuidadeEncerrante =>
                {
                    foreach (var remover in _postoService.ActorRefClients)
                    {
                        remover.Tell(removerQuebraContinuidadeEncerrante);
                    }
                }),
                 _eventPublisher.GetEvent<RemoverAbastecimentosRequest>(RemoverAbastecimento),
                 _eventPublisher.GetEvent<AdicionarAbastecimentosRequest>(novosAbastecimento =>
                 {
                     // Each fueling in the batch becomes its own NovoAbastecimentoResponse with
                     // the batch's IdEmpresa. For example, 3 fuelings and 2 clients give 6 Tell
                     // calls, one fueling at a time to all clients.
                     foreach (var item in novosAbastecimento.Abastecimentos.Select(x => new NovoAbastecimentoResponse(novosAbastecimento.IdEmpresa, x)))
                     {
                         foreach (var postoClient in _postoService.ActorRefClients)
                         {
                             postoClient.Tell(item);
                         }
                     }
                 })
            );
        }

        private void AssinarEventosConcentrador()
        {
            _compositeDisposableConcentrador = new CompositeDisposable(
                _eventPublisher.GetEvent<PerdeuComunicacaoTotalResponse>(perdeuComunicacaoTotalResponse =>
                {
                    foreach (var client in _postoService.ActorRefClients)
                    {
                        client.Tell(perdeuComunicacaoTotalResponse);
                    }
                }),
                _eventPublisher.GetEvent<RetornouComunicacaoTotalResponse>(retornoComunicacaoTotalResponse =>
                {
                    foreach (var client in _postoService.ActorRefClients)
                    {
                        client.Tell(retornoComunicacaoTotalResponse);
                    }
                 }),
                _eventPublisher.GetEvent<NotificouSituacaoComunicacaoBicoResponse>(notificouSituacaoComunicacaoBicoResponse =>
                {
                    foreach (var client in _postoService.ActorRefClients)
                    {
                        client.Tell(notificouSituacaoComunicacaoBicoResponse);
                    }
                }),
                _eventPublisher.GetEvent<MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events.ConcentradorStatusEventArgs>(@event =>
                {
                    // Flattens the nozzles of all pumps into one list. For example, pumps with 2
                    // and 3 nozzles give 5 BicoStatus entries. The response is built once and the
                    // same instance is sent to every client.
                    var response = new StatusBicosResponse(HelperIEnumerable.ToListEmptyWhenNull(@event.Bombas.SelectMany(x => x.Bicos.Select(bico => new BicoStatus(
                        bico.IdBico
                        , bico.DescricaoProduto
                        , bico.NumeroNoSoftware
                        , bico.StatusBico
                        , bico.Preco)).ToList())));

                    foreach (var client in _postoService.ActorRefClients)
                    {
                        client.Tell(response);
                    }
                })
             );
        }

        private void ConectarPontoDeVenda(ConnectPontoDeVendaPostoServiceRequest message)
        {
            // When the service rejects the connection, the client is neither watched nor answered.
            if (!_postoService.OnPontoDeVendaConectado(message, Sender))
                return;

            // Watching makes a stopped client actor produce the Terminated message handled in the
            // constructor.
            Context.Watch(Sender);
            // The new client gets the pending fuelings, nozzle status and communication state, so
            // it starts in step with the station.
            Sender.Tell(new ConnectPontoDeVendaPostoServiceResponse(_postoService.ObterAbastecimentosPendentes()
                , _postoService.ObterBicosStatus(), _postoService.ObterSituacaoComunicacaoBicos()));
        }

        /// <summary>
        /// Public so the same code serves both the actor message and the publisher subscription.
        /// </summary>
        public void RemoverAbastecimento(RemoverAbastecimentosRequest message)
        {
            _postoService.RemoverAbastecimentos(message.Abastecimentos);

            foreach (var item in _postoService.ActorRefClients)
            {
                // A new response per client, all sharing the request's Abastecimentos collection.
                item.Tell(new RemoverAbastecimentosResponse(message.Abastecimentos));
            }

        }

        public void AtualizarPrecos(AtualizarPrecosRequest message)
        {
            // Each key/value pair gives one AlterarPreco call in list order; an empty list changes
            // nothing.
            foreach (var item in message.Lista)
            {
                _postoService.Concentrador.AlterarPreco(item.Key, item.Value);
            }
        }

        /// <summary>
        /// After this, events from the publisher are no longer relayed to clients.
        /// </summary>
        public void Dispose()
        {
            _compositeDisposableWcf.Dispose();
            _compositeDisposableConcentrador.Dispose();
        }
    }
}
