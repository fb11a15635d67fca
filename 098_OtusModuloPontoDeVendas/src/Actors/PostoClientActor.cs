/*
 * Runs a point-of-sale client as an Akka.NET actor that switches between three behaviours with
 * Become: Desconectado, Conectando and Conectado. Desconectado reads the station configuration and
 * resolves the remote server actor. Conectando retries the connect request until a response
 * arrives. Conectado relays requests from the event publisher to the server and republishes server
 * responses, until a disconnect or the server's termination ends the connection.
 */
namespace Otus.Modulo.PontoDeVendas.Actors {

	#region [ Using ]
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reactive.Disposables;
	using System.Windows;
	using Akka.Actor;
	using MelriRa.Infrastructure.Crosscutting;
	using MelriRa.Infrastructure.Crosscutting.Config;
	using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
	using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
	using MelriRa.Infrastructure.Crosscutting.Event;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Interfaces;
	using Otus.Modulo.PontoDeVendas.Events;
	#endregion

	public class PostoClientActor : ReceiveActor {

		#region [ Private ]

		readonly IConfiguracaoClientService _configuracaoClientService;
		readonly IEventPublisher _eventPublisher;
		ActorSelection _server;
		/// <summary>
		/// Id of the connect request that began the current connection, reused by the
		/// window-closing handler in its disconnect message.
		/// </summary>
		string _guid;
		string _ip;
		/// <summary>
		/// Replaced on each entry to Conectado and disposed when that connection ends, so one
		/// connection's relays do not outlive it.
		/// </summary>
		CompositeDisposable _compositeDisposable = new CompositeDisposable();

		#endregion

		public PostoClientActor(IConfiguracaoClientService configuracaoClientService, IEventPublisher eventPublisher) {
			_configuracaoClientService = configuracaoClientService;
			_eventPublisher = eventPublisher;
			// MainWindow belongs to the WPF UI thread, so the handler is attached through the
			// dispatcher.
			Application.Current.Dispatcher.Invoke(() => { Application.Current.MainWindow.Closing += MainWindowOnClosing; });
			Desconectado();
		}

		void MainWindowOnClosing(object sender, CancelEventArgs cancelEventArgs) {
			Application.Current.MainWindow.Closing -= MainWindowOnClosing;
			if(_server != null)
				_server.Tell(new DisconnectPontoDeVendaPostoServiceRequest(HelperIp.GetLocalIpAddress(), _guid));
		}

		void Desconectado() {
			ConfiguracaoPosto configuracaoPosto = _configuracaoClientService.ObterConfiguracao()?.Posto;
			// Returning here registers no handlers, so in this behaviour every incoming message,
			// connect requests included, goes unhandled.
			if(HelperObject.IsNull(configuracaoPosto) || configuracaoPosto?.PostoConfigurado == false) {
				_eventPublisher.Publish(new SemConfiguracaoPostoServiceEvent());
				return;
			}

			// Re-entering after a disconnect re-reads the configuration; the selection is rebuilt
			// only when none exists or the configured IP changed.
			if(HelperObject.IsNull(_server) || !configuracaoPosto.Ip.Equals(_ip)) {
				_ip = configuracaoPosto.Ip;
				_server = Context.ActorSelection(new AkkaServerAddress("MelriRaPosto", configuracaoPosto.Ip, 12226, "PostoServerActor").ToString());
			}

			Receive<ConnectPontoDeVendaPostoServiceRequest>(message => Become(() => Conectando(message)));
		}

		void Conectando(ConnectPontoDeVendaPostoServiceRequest message) {
			_guid = message.Id;
			// The connect request is not sent on entry: the first send happens when this timeout
			// fires, and it fires again after each five idle seconds, so Conectar repeats until a
			// response or disconnect arrives.
			SetReceiveTimeout(TimeSpan.FromSeconds(5));

			Receive<ConnectPontoDeVendaPostoServiceResponse>(response => Become(() => Conectado(response)));
			Receive<DisconnectPontoDeVendaPostoServiceRequest>(x => Become(Desconectado));
			Receive<ReceiveTimeout>(r => Conectar(message));
		}

		void Conectar(ConnectPontoDeVendaPostoServiceRequest message) {
			_eventPublisher.Publish(new SemComunicacaoPostoServiceEvent());
			_server.Tell(message);
		}

		public void Conectado(ConnectPontoDeVendaPostoServiceResponse response) {
			SetReceiveTimeout(null);
			// Sender is the server actor that answered, so its death delivers the Terminated
			// message handled below.
			Context.Watch(Sender);

			// Each subscription forwards one locally published request type to the server; the
			// handles are kept so all can be cancelled together.
			var removerAbastecimentos = _eventPublisher.GetEvent<RemoverAbastecimentosRequest>(x => _server.Tell(x));
			var preset = _eventPublisher.GetEvent<PresetRequest>(x => _server.Tell(x));
			var atualizarPrecos = _eventPublisher.GetEvent<AtualizarPrecosRequest>(x => _server.Tell(x));
			var autorizarAbastecimento = _eventPublisher.GetEvent<AutorizarAbastecimentoRequest>(x => _server.Tell(x));
			var pararAbastecimento = _eventPublisher.GetEvent<PararAbastecimentoRequest>(x => _server.Tell(x));
			var bicoSemComunicacao = _eventPublisher.GetEvent<BicoSemComunicacaoRequest>(x => _server.Tell(x));
			var removerQuebraContinuidadeEncerrante = _eventPublisher.GetEvent<RemoverQuebraContinuidadeEncerranteRequest>(x => _server.Tell(x));
			var tornarAbastecimentosPendentes = _eventPublisher.GetEvent<TornarAbastecimentosPendentesRequest>(x => _server.Tell(x));
			var abastecimentoValido = _eventPublisher.GetEvent<AbastecimentoValidoRequest>(x => _server.Tell(x));

			_compositeDisposable = new CompositeDisposable(new[] { removerAbastecimentos, preset, atualizarPrecos, autorizarAbastecimento, pararAbastecimento, bicoSemComunicacao, removerQuebraContinuidadeEncerrante, tornarAbastecimentosPendentes, abastecimentoValido });

			Receive<NovoAbastecimentoResponse>(abastecimento => _eventPublisher.Publish(abastecimento));
			// Only the contained collection is published, typed as IEnumerable<IAbastecimento> so
			// subscribers to that type receive it.
			Receive<RemoverAbastecimentosResponse>(abastecimento => _eventPublisher.Publish<IEnumerable<IAbastecimento>>(abastecimento.Abastecimentos));
			Receive<StatusBicosResponse>(status => _eventPublisher.Publish(status));
			Receive<PerdeuComunicacaoTotalResponse>(perdeuComunicacaoTotal => _eventPublisher.Publish(perdeuComunicacaoTotal));
			Receive<RetornouComunicacaoTotalResponse>(retornouComunicacaoTotal => _eventPublisher.Publish(retornouComunicacaoTotal));
			Receive<NotificouSituacaoComunicacaoBicoResponse>(informacaoComunicacao => _eventPublisher.Publish(informacaoComunicacao));
			Receive<BicoSemComunicacaoResponse>(bicoSemComunicacaoResponse => _eventPublisher.Publish(bicoSemComunicacaoResponse));
			Receive<QuebraContinuidadeEncerranteResponse>(quebraContinuidadeEncerranteResponse => _eventPublisher.Publish(quebraContinuidadeEncerranteResponse));
			Receive<RemoverQuebraContinuidadeEncerranteResponse>(removerQuebraContinuidadeEncerranteResponse => _eventPublisher.Publish(removerQuebraContinuidadeEncerranteResponse));
			Receive<AbastecimentoValidoResponse>(abastecimentoValidoResponse => _eventPublisher.Publish(abastecimentoValidoResponse));

			Receive<DisconnectPontoDeVendaPostoServiceRequest>(message => {
				_eventPublisher.Publish(new SemComunicacaoPostoServiceEvent());
				_server.Tell(message);
				// Without this, a later Conectado would add a second set of relays and each
				// request would reach the server twice.
				_compositeDisposable.Dispose();
				Become(Desconectado);
			});
			Receive<Terminated>(message => {
				_eventPublisher.Publish(new SemComunicacaoPostoServiceEvent());
				_compositeDisposable.Dispose();
				// Losing the watched server shuts down the whole actor system instead of returning
				// to Desconectado.
				Context.System.Terminate();
			});

			// Published last, once handlers and relays exist, so listeners reacting to the
			// connection can send requests immediately.
			_eventPublisher.Publish(response);
		}
	}
}
