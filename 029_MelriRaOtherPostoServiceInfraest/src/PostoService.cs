/*
 * Links a fuel-station controller with point-of-sale (PDV) clients through an event publisher. The
 * constructor subscribes to three messages: two add supplies to the pending map, and one replaces
 * the station configuration. CriarConcentrador turns the BombaAkka input into pumps and nozzles,
 * seeds pending supplies from each nozzle, and wires nozzle and controller events to handlers that
 * republish them as responses; then it starts communication. The nozzle queries return data only
 * after that call has built the pumps. Finalizar unhooks the handlers and ends communication, and
 * Dispose releases the pumps, the controller and the subscriptions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Hiro;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VLTech;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VWTech;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Other.PostoService.Infraestrutura.Events;

namespace MelriRa.Other.PostoService.Infraestrutura
{
	public class PostoService : IDisposable
	{
		/// <summary>
		/// Expression-bodied, so LoggerFactory.CreateLog is called each time Logger is read.
		/// </summary>
		protected static ILogger Logger => LoggerFactory.CreateLog();

		private readonly IEventPublisher _eventPublisher;
		private List<Bomba> _bombasConcentrador;
		/// <summary>
		/// Keyed by supply Id. TryAdd keeps the first entry for an Id, so a repeated Id never
		/// overwrites one already here. The constructor subscriptions and CriarBombas fill it, and
		/// RemoverAbastecimentos empties it.
		/// </summary>
		private readonly ConcurrentDictionary<string, IAbastecimento> _abastecimentosPendentes = new ConcurrentDictionary<string, IAbastecimento>();
		/// <summary>
		/// Supplies reported by nozzles in this session.
		/// BicoConcentradorOnAdicionouAbastecimentoEvent adds to it and RemoverAbastecimento
		/// removes from it, apart from the pending map.
		/// </summary>
		private readonly ConcurrentDictionary<string, IAbastecimento> _abastecimentosRequest = new ConcurrentDictionary<string, IAbastecimento>();
		/// <summary>
		/// A plain List, not a concurrent one. Connect, disconnect, terminate and
		/// DesconectarClientes all change it.
		/// </summary>
		private readonly IList<PostoPdvClient> _clients = new List<PostoPdvClient>();
		private ConfiguracaoPosto _configuracao;
		/// <summary>
		/// Gate for OnPontoDeVendaConectado. It stays false until SetarConexaoComServidor(true), so
		/// PDVs are refused until then.
		/// </summary>
		private bool _conexaoComServidor;
		/// <summary>
		/// Holds the three publisher subscriptions so that Dispose can end them together.
		/// </summary>
		private CompositeDisposable _subscription;

		public PostoService(IEventPublisher eventPublisher, ConfiguracaoPosto configuracaoPosto)
		{
			_eventPublisher = eventPublisher;
			_configuracao = configuracaoPosto;
			// The ConfiguracaoPosto subscription replaces the whole _configuracao. The properties
			// below and the next CriarConcentrador then read the newest configuration.
			_subscription = new CompositeDisposable
			{
				eventPublisher.GetEvent<NovoAbastecimentoResponse>(novoAbastecimento =>
				{
					// On a duplicate Id, TryAdd returns false instead of throwing, and the
					// existing supply stays.
					_abastecimentosPendentes.TryAdd(novoAbastecimento.Abastecimento.Id, novoAbastecimento.Abastecimento);
				}),

				eventPublisher.GetEvent<AdicionarAbastecimentosRequest>(message =>
				{
					foreach (var abastecimento in message.Abastecimentos)
					{
						// An exception for one entry is swallowed so the rest are still added. One
						// example is the ArgumentNullException that ConcurrentDictionary throws
						// for a null key.
						try
						{
							_abastecimentosPendentes.TryAdd(abastecimento.Id, abastecimento);
						}
						catch (Exception)
						{
						}
					}
				}),

				eventPublisher.GetEvent<ConfiguracaoPosto>(config => { _configuracao = config; })
			};
		}

		/// <summary>
		/// Projects each client's actor from the list as it is at the moment of reading.
		/// </summary>
		public IList<IActorRef> ActorRefClients => _clients.Select(x => x.Ator).ToListEmptyWhenNull();
		public IConcentradorFactory Concentrador { get; private set; }
		/// <summary>
		/// These read whichever configuration the subscription last stored.
		/// </summary>
		public bool PostoConfigurado => _configuracao.PostoConfigurado;
		public string IdEmpresa => _configuracao.IdEmpresa;
		public string IpServidor => _configuracao.IpServidor;

		/// <summary>
		/// Informa quais abastecimentos ainda não foram processados pelo PDV
		/// </summary>
		/// <returns>Lista de abastecimentos pendentes do posto</returns>
		public IEnumerable<IAbastecimento> ObterAbastecimentosPendentes() => new List<IAbastecimento>(_abastecimentosPendentes.Values);

		/// <summary>
		/// CriarBombas calls this once per nozzle. Ids already present are kept.
		/// </summary>
		private void AdicionarAbastecimentosPendentesBico(IEnumerable<IAbastecimento> abastecimentos)
		{
			foreach (var a in abastecimentos) _abastecimentosPendentes.TryAdd(a.Id, a);
		}

		/// <summary>
		/// Removes by Id. Ids that are absent are ignored, so passing the same supply twice does no
		/// harm.
		/// </summary>
		public void RemoverAbastecimentos(IEnumerable<IAbastecimento> abastecimentos)
		{
			foreach (var abastecimento in abastecimentos)
				_abastecimentosPendentes.TryRemove(abastecimento.Id, out var _);
		}

		#region Concentrador

		/// <summary>
		/// The pumps are built first, and with them the nozzle subscriptions and pending seeding.
		/// Handlers are attached before IniciarComunicacao, so events raised once communication
		/// starts reach them.
		/// </summary>
		public void CriarConcentrador(IEnumerable<BombaAkka> bombas)
		{
			_bombasConcentrador = CriarBombas(bombas);

			// With no BombaAkka entries, no controller is created and Concentrador keeps its
			// previous value.
			if (!_bombasConcentrador.Any())
			{
				_eventPublisher.Publish(new SemCadastroTanquesBombasBicos());
				return;
			}

			Concentrador = CriarConcentrador();

			if (Concentrador == null)
			{
				Logger.LogInfo("Falha ao instanciar Concentrador!");
				// Publishes the failure so listeners learn that communication did not start.
				_eventPublisher.Publish(new FalhaDeComunicacaoComConcentrador("Falha ao instanciar Concentrador!"));
				return;
			}

			Logger.LogInfo("Iniciando comunicação.");
			// Finalizar removes each of these four handlers; keep both lists in step.
			Concentrador.AlterouStatusEvent += ConcentradorOnAlterouStatusEvent;
			Concentrador.PerdeuComunicacaoTotalEvent += ConcentradorOnPerdeuComunicacaoTotalEvent;
			Concentrador.RetornouComunicacaoTotalEvent += ConcentradorOnRetornouComunicacaoTotalEvent;
			Concentrador.ErroEvent += ConcentradorOnErroEvent;
			Concentrador.IniciarComunicacao();
			Logger.LogInfo("Comunicação iniciada.");
		}

		/// <summary>
		/// Logs the controller's error text and publishes it as FalhaDeComunicacaoComConcentrador.
		/// </summary>
		private void ConcentradorOnErroEvent(object sender, ConcentradorErroEventArgs e)
		{
			Logger.LogError(e.Mensagem);
			_eventPublisher.Publish(new FalhaDeComunicacaoComConcentrador(e.Mensagem));
		}

		/// <summary>
		/// Builds one Bico per incoming nozzle, giving it its pump's tank number and track printer
		/// path. The projection also seeds pending supplies and subscribes three nozzle events. The
		/// inner and outer ToList run these effects once; lazy re-enumeration would repeat the
		/// subscriptions.
		/// </summary>
		private List<Bomba> CriarBombas(IEnumerable<BombaAkka> bombas)
		{
			return bombas.Select(bomba => new Bomba(bomba.Numero,
				bomba.Bicos.Select(bico =>
				{
					var bomberia = new Bico(bico.IdBico, bico.ProdutoEmpresaReferencia, bico.DescricaoProduto,
						bico.BicoConcentrador, bico.Bico, bico.Preco, bomba.NumeroDoTanque,
						bico.CapacidadeDoTanque, bico.DataHoraPerda, bico.FalhaTotal, bico.CasasDecimaisEnviarConcentrador,
						bomba.CaminhoImpressoraPista, bico.PosicaoRetorno);
					// Seeds pending supplies from those the nozzle already carries.
					AdicionarAbastecimentosPendentesBico(bico.Abastecimentos);
					bomberia.AdicionouAbastecimentoEvent += BicoConcentradorOnAdicionouAbastecimentoEvent;
					bomberia.VoltouComunicacaoEvent += BicoConcentradorOnVoltouComunicacaoEvent;
					bomberia.PerdeuComunicacaoEvent += BicoConcentradorOnPerdeuComunicacaoEvent;

					return bomberia;
				}).ToList())).ToList();
		}

		/// <summary>
		/// Loss and return of communication share NotificarSituacaoComunicacaoBico; the Situacao in
		/// the notification tells them apart.
		/// </summary>
		private void BicoConcentradorOnPerdeuComunicacaoEvent(object sender,
			ConcentradorNotificacaoEventArgs concentradorNotificacaoEventArgs)
		{
			NotificarSituacaoComunicacaoBico(concentradorNotificacaoEventArgs);
		}

		private void BicoConcentradorOnVoltouComunicacaoEvent(object sender,
			ConcentradorNotificacaoEventArgs concentradorNotificacaoEventArgs)
		{
			NotificarSituacaoComunicacaoBico(concentradorNotificacaoEventArgs);
		}

		/// <summary>
		/// Copies the nozzle notification into a response tagged with the current IdEmpresa.
		/// </summary>
		private void NotificarSituacaoComunicacaoBico(
			ConcentradorNotificacaoEventArgs concentradorNotificacaoEventArgs)
		{
			var situacaoComunicacao =
				new NotificouSituacaoComunicacaoBicoResponse(
					concentradorNotificacaoEventArgs.ConcentradorNotificacao.Situacao,
					concentradorNotificacaoEventArgs.ConcentradorNotificacao.DataHora,
					concentradorNotificacaoEventArgs.ConcentradorNotificacao.NumeroBicoSoftware,
					concentradorNotificacaoEventArgs.ConcentradorNotificacao.Encerrante, IdEmpresa,
					concentradorNotificacaoEventArgs.ConcentradorNotificacao.IdBico);

			_eventPublisher.Publish(situacaoComunicacao);
		}

		/// <summary>
		/// Records the supply and publishes it alone in a single-item AbastecimentosRequestEvent.
		/// </summary>
		private void BicoConcentradorOnAdicionouAbastecimentoEvent(object sender, ConcentradorAbastecimentoEventArgs e)
		{
			_abastecimentosRequest.TryAdd(e.Abastecimento.Id, e.Abastecimento);
			_eventPublisher.Publish(new AbastecimentosRequestEvent(new List<IAbastecimento> { e.Abastecimento }));
		}

		/// <summary>
		/// Builds controller configuration entries from the transport type. TCP/IP, serial, USB and
		/// the not-needed type each add one entry covering all pumps. FCM and IDcode add one entry
		/// per slave, holding only pumps with at least one nozzle whose NumeroNoSoftware that slave
		/// lists. Example: a slave lists nozzles 1 and 2; pump A has nozzles 1 and 3, pump B has
		/// nozzle 4. Only A goes in, with both its nozzles.
		/// </summary>
		private IConcentradorFactory CriarConcentrador()
		{
			var configuracoes = new List<IConcentradorConfiguracao>();

			if (_configuracao.TipoComunicacao is XmlTcpIp)
			{
				configuracoes.Add(new ConcentradorConfiguracaoIp(
						_configuracao.TipoComunicacao.To<XmlTcpIp>().Ip,
						_configuracao.TipoComunicacao.To<XmlTcpIp>().Porta,
						_configuracao.TipoComunicacao.To<XmlTcpIp>().Mascara,
						_configuracao.TipoComunicacao.To<XmlTcpIp>().DNS,
						_configuracao.TipoComunicacao.To<XmlTcpIp>().Gateway,
						_bombasConcentrador));
			}

			if (_configuracao.TipoComunicacao is XmlSerial)
			{
				configuracoes.Add(new ConcentradorConfiguracaoCom(
					_configuracao.TipoComunicacao.To<XmlSerial>().Porta,
					_bombasConcentrador));
			}

			if (_configuracao.TipoComunicacao is XmlUsb)
			{
				configuracoes.Add(new ConcentradorConfiguracaoUsb(_bombasConcentrador));
			}

			if (_configuracao.TipoComunicacao is XmlFcm)
			{
				foreach (var slave in _configuracao.TipoComunicacao.To<XmlFcm>().Slaves)
				{
					// A lazy query, evaluated again on each Contains call inside FindAll.
					var bicosNoSoftware = slave.Bombas.SelectMany(z => z.Bicos)
						.Select(y => y.NumeroNoSoftware);

					var bombas = _bombasConcentrador.FindAll(
						z => z.Bicos.Any(t => bicosNoSoftware.Contains(t.NumeroNoSoftware)));

					// The master entry also receives the count of matched pumps.
					configuracoes.Add(new ConcentradorConfiguracaoMaster((byte)slave.NumeroSlave,
						slave.ModoOperacao,
						bombas.Count, bombas));
				}
			}

			if (_configuracao.TipoComunicacao is XmlIDcode)
			{
				// Essa chamada "ConfirmarAtualizacaoDePreco()" é necessaria para caso ocorra alteração de preço nao confirmada, ou seja, ela envia os preços alterados pelo PDV 
				ConfirmarPrecoBicos();
				foreach (var slave in _configuracao.TipoComunicacao.To<XmlIDcode>().Slaves)
				{
					var bicosNoSoftware = slave.Bombas.SelectMany(z => z.Bicos)
						.Select(y => y.NumeroNoSoftware);

					var bombas = _bombasConcentrador.FindAll(
						z => z.Bicos.Any(t => bicosNoSoftware.Contains(t.NumeroNoSoftware)));

					configuracoes.Add(new ConcentradorConfiguracaoMab(
						(byte)slave.NumeroSlave, slave.ModoOperacao,
						bombas));
				}
			}

			if (_configuracao.TipoComunicacao is XmlConfiguracaoNaoNecessaria)
			{
				configuracoes.Add(new ConcentradorConfiguracaoNaoNecessaria(_bombasConcentrador));
			}

			// All entries share one ConcentradorComunicacao; the brand picks only the factory's
			// type argument.
			var concentrador = new ConcentradorComunicacao(configuracoes);

			switch (_configuracao.MarcaConcentrador)
			{
				case MarcaConcentrador.CompanyTec:
					return new ConcentradorFactory<CompanyTec>(concentrador);

				case MarcaConcentrador.Vwtech:
					return new ConcentradorFactory<VWTech>(concentrador);

				case MarcaConcentrador.Galvolio:
					return new ConcentradorFactory<Galvolio>(concentrador);

				case MarcaConcentrador.Hiro:
					return new ConcentradorFactory<Hiro>(concentrador);

				case MarcaConcentrador.VLTech:
					return new ConcentradorFactory<VLTech>(concentrador);

				// The exception leaves the public CriarConcentrador after the pumps are built and
				// their nozzles subscribed, but before Concentrador is assigned.
				default:
					throw new Exception("(Concentrador) Marca não implementada");
			}
		}

		/// <summary>
		/// Only the IDcode path calls this.
		/// </summary>
		private void ConfirmarPrecoBicos()
		{
			if (_bombasConcentrador.IsNull()) return;

			foreach (var bico in _bombasConcentrador.SelectMany(x => x.Bicos))
			{
				bico.ConfirmarAtualizacaoDePreco();
			}
		}

		private void ConcentradorOnRetornouComunicacaoTotalEvent(object sender,
			ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs
				concentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs)
		{
			// Turns each notification into a response tagged with IdEmpresa and publishes them all
			// in one message.
			var comunicacaoRetornou = concentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs.Notificacoes
				.Select(x => new NotificouSituacaoComunicacaoBicoResponse(x.Situacao, x.DataHora,
					x.NumeroBicoSoftware, x.Encerrante, IdEmpresa, x.IdBico))
				.ToListEmptyWhenNull();

			_eventPublisher.Publish(new RetornouComunicacaoTotalResponse(comunicacaoRetornou));
		}

		private void ConcentradorOnPerdeuComunicacaoTotalEvent(object sender,
			ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs
				concentradorNotificacaoPerdaComunicacaoTotalEventArgs)
		{
			// Same mapping as the return handler, batched into PerdeuComunicacaoTotalResponse.
			var perdaComunicacao = concentradorNotificacaoPerdaComunicacaoTotalEventArgs.Notificacoes
				.Select(x => new NotificouSituacaoComunicacaoBicoResponse(x.Situacao, x.DataHora,
					x.NumeroBicoSoftware, x.Encerrante, IdEmpresa, x.IdBico))
				.ToListEmptyWhenNull();

			_eventPublisher.Publish(new PerdeuComunicacaoTotalResponse(perdaComunicacao));
		}

		private void ConcentradorOnAlterouStatusEvent(object sender, ConcentradorStatusEventArgs e)
		{
			// Publishes the status arguments unchanged.
			_eventPublisher.Publish(e);
		}

		/// <summary>
		/// Força a finalização da comunicação com o equipamento, seja consultor de preço ou concentrador
		/// </summary>
		public void Finalizar()
		{
			// PDV clients are disconnected before the equipment.
			DesconectarClientes();

			Logger.LogInfo("Finalizando comunicação.");

			// Nozzle handlers are removed first. The controller step below is skipped when no
			// controller exists.
			foreach (var bomba in _bombasConcentrador.ToListEmptyWhenNull())
			{
				foreach (var bico in bomba.Bicos.ToListEmptyWhenNull())
				{
					bico.AdicionouAbastecimentoEvent -= BicoConcentradorOnAdicionouAbastecimentoEvent;
					bico.VoltouComunicacaoEvent -= BicoConcentradorOnVoltouComunicacaoEvent;
					bico.PerdeuComunicacaoEvent -= BicoConcentradorOnPerdeuComunicacaoEvent;
				}
			}

			if (Concentrador.IsNull()) return;

			Concentrador.PerdeuComunicacaoTotalEvent -= ConcentradorOnPerdeuComunicacaoTotalEvent;
			Concentrador.RetornouComunicacaoTotalEvent -= ConcentradorOnRetornouComunicacaoTotalEvent;
			Concentrador.AlterouStatusEvent -= ConcentradorOnAlterouStatusEvent;
			Concentrador.ErroEvent -= ConcentradorOnErroEvent;
			Concentrador.TerminarComunicacao();

			Logger.LogInfo("Comunicação finalizada.");
		}

		private void DesconectarClientes()
		{
			// Walks backwards so removing by index never skips a client. Each removed client
			// produces one DisconnectPontoDeVendaPostoServiceRequest.
			for (var i = _clients.Count - 1; i >= 0; i--)
			{
				var client = _clients[i];
				_clients.Remove(client);
				_eventPublisher.Publish(new DisconnectPontoDeVendaPostoServiceRequest(client.IpPdv, client.Id));
			}
		}
		#endregion

		#region Bico

		/// <summary>
		/// Takes a status snapshot of every nozzle across all pumps.
		/// </summary>
		public IEnumerable<BicoStatus> ObterBicosStatus() =>
			_bombasConcentrador.ToListEmptyWhenNull().SelectMany(x => x.Bicos.Select(bico => new BicoStatus(bico.IdBico, bico.DescricaoProduto, bico.NumeroNoSoftware, bico.StatusBico, bico.Preco)).ToList()).ToListEmptyWhenNull();

		/// <summary>
		/// Lists only nozzles whose StatusBico is SemComunicacao, with the time communication was
		/// lost.
		/// </summary>
		public IEnumerable<BicoSemComunicacao> ObterBicosSemComunicacao() =>
			_bombasConcentrador.ToListEmptyWhenNull()
				.SelectMany(x => x.Bicos
						.Where(b => b.StatusBico == StatusBico.SemComunicacao)
						.Select(bico => new BicoSemComunicacao(bico.NumeroNoSoftware, bico.DataHoraPerdaComunicacao))
						.ToList())
				.ToListEmptyWhenNull();

		/// <summary>
		/// Interligado with the current time when the status is not SemComunicacao and FalhaTotal
		/// is false. Otherwise Desligado with the recorded loss time. Example: a nozzle with a
		/// normal status but FalhaTotal true is reported Desligado.
		/// </summary>
		public IEnumerable<NotificouSituacaoComunicacaoBicoResponse> ObterSituacaoComunicacaoBicos() =>
			_bombasConcentrador.ToListEmptyWhenNull()
				.SelectMany(x => x.Bicos.Select(bico => bico.StatusBico != StatusBico.SemComunicacao && !bico.FalhaTotal
					? new NotificouSituacaoComunicacaoBicoResponse(SituacaoComunicacaoConcentrador.Interligado,
						DateTime.Now, bico.NumeroNoSoftware, bico.Encerrante, IdEmpresa, bico.IdBico)
					: new NotificouSituacaoComunicacaoBicoResponse(SituacaoComunicacaoConcentrador.Desligado,
						bico.DataHoraPerdaComunicacao, bico.NumeroNoSoftware, bico.Encerrante, IdEmpresa, bico.IdBico)).ToList())
				.ToListEmptyWhenNull();

		public void GerarAbastecimentoValido(AbastecimentoValidoRequest abastecimentoValidoRequest)
		{
			// Forwards the request to the publisher unchanged, like the two methods below.
			_eventPublisher.Publish(abastecimentoValidoRequest);
		}

		public void RemoverQuebraContinuidadeEncerrante(RemoverQuebraContinuidadeEncerranteRequest removerQuebraContinuidadeEncerranteRequest)
		{
			_eventPublisher.Publish(removerQuebraContinuidadeEncerranteRequest);
		}

		public void TornarAbastecimentosPendentes(TornarAbastecimentosPendentesRequest message)
		{
			_eventPublisher.Publish(message);
		}

		#endregion Bico

		#region Ponto de Venda

		/// <summary>
		/// Adiciona em uma lista e notifica o servidor
		/// </summary>
		public bool OnPontoDeVendaConectado(ConnectPontoDeVendaPostoServiceRequest message, IActorRef client)
		{
			// Refused, with nothing published, when there is no server connection or the Id is
			// already present.
			if (!_conexaoComServidor || _clients.Any(x => x.Id.Equals(message.Id))) return false;

			_clients.Add(new PostoPdvClient(message.Id, message.IpPontoDeVenda, client));
			_eventPublisher.Publish(message);
			return true;
		}

		/// <summary>
		/// Remove da lista e notifica o servidor
		/// </summary>
		public void OnPontoDeVendaDesconectado(DisconnectPontoDeVendaPostoServiceRequest message, IActorRef sender)
		{
			// The disconnect message is published even when no client matches.
			var clientFound = _clients.FirstOrDefault(x => x.Id.Equals(message.Id));
			if (clientFound != null && clientFound.Id.IsNotNull()) _clients.Remove(clientFound);
			_eventPublisher.Publish(message);
		}

		/// <summary>
		/// Remove da lista e notifica o servidor
		/// </summary>
		public void OnPontoDeVendaTerminated(IActorRef sender)
		{
			// Matches by actor path instead of Id. Unlike OnPontoDeVendaDesconectado, nothing is
			// published when no client matches.
			var clientFound = _clients.FirstOrDefault(x => x.Ator.Path.Equals(sender.Path));
			if (clientFound.IsNull()) return;

			_clients.Remove(clientFound);
			_eventPublisher.Publish(new DisconnectPontoDeVendaPostoServiceRequest(clientFound.IpPdv, clientFound.Id));
		}

		#endregion

		#region Abastecimento

		/// <summary>
		/// Removes the supply from the controller first, then from the local request map.
		/// </summary>
		public void RemoverAbastecimento(string abastecimentoId)
		{
			Concentrador.RemoverAbastecimento(abastecimentoId);
			_abastecimentosRequest.TryRemove(abastecimentoId, out var _);
		}

		public void CarregarAbastecimentosDaPasta()
		{
			// Returns when CriarConcentrador has not yet built any pumps.
			if (_bombasConcentrador == null) return;

			// Each nozzle reloads its supplies from files.
			foreach (var bico in _bombasConcentrador.SelectMany(x => x.Bicos))
			{
				bico.CarregarAbastecimentosDosArquivos();
			}
		}

		#endregion Abastecimento

		public void SetarConexaoComServidor(bool valor)
		{
			// Only the PDV connection check reads this flag.
			_conexaoComServidor = valor;
		}


		/// <summary>
		/// Disposes each pump, then the controller, then the subscriptions.
		/// </summary>
		public void Dispose()
		{
			foreach (var bomba in _bombasConcentrador.ToListEmptyWhenNull())
			{
				bomba.Dispose();
			}
			Concentrador?.Dispose();
			_subscription?.Dispose();
			// Set to null so the ?. on a later call skips the subscriptions.
			_subscription = null;
		}
	}
}
