/*
 * Runs a background loop that sends the records still marked as pending for each active issuer to
 * the ApiZenrizoDominio service, then polls that service for their processing results. Start loads
 * the issuers into a static list. It then requests an access token for each issuer whose
 * configuration is valid and stores it in that configuration, and starts a low-priority thread.
 * Each pass of the thread reads each issuer's unsynced ObjetoZenrizoDominio records, sends
 * movement, ConhecimentoTransporteEletronico and manifest files, then asks for results of records
 * awaiting a return, writing each record back through the repository. The thread sleeps on a
 * shared ManualResetEvent between passes, and Stop sets that event and a stop flag to end it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.ZenrizoDominioProjection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.ZenrizoDominio;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Constantes = MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio.Constantes;
using Parcela = MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoDominio.Classes.Parcela;

namespace Servidor.Infra.Services
{
	public class ZenrizoDominioService : Interfaces.IZenrizoDominioService
	{
		#region Propriedades

		/// <summary>
		/// Static, so the issuer list is shared by every instance and outlives a single Start.
		/// CarregarEmpresas fills it only while it is empty, and Stop resets it to empty so the
		/// next Start loads it again.
		/// </summary>
		private static IEnumerable<Emitente> _emitentes = new List<Emitente>();
		private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
		private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
		private readonly IRepositoryBaseWrite<Configuracao> _configuracaoRepositoryWrite;
		private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
		private readonly IRepositoryRead<ObjetoZenrizoDominio> _objetoZenrizoDominioRepositoryRead;
		private readonly IRepositoryBaseWrite<ObjetoZenrizoDominio> _objetoZenrizoDominioRepositoryWrite;
		private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
		private readonly IConhecimentoTransporteEletronicoRepositoryRead _conhecimentoTransporteEletronicoRepositoryRead;
		private readonly IRepositoryRead<ManifestoEletronicoDocumentoFiscal> _manifestoEletronicoDocumentoFiscalRepositoryRead;
		private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
		private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
		private Thread _thread;
		/// <summary>
		/// Minutes between passes, read by Pausa, where zero means unset and becomes 30. It is
		/// public and static, and CriarApi resets it to 30 each time an issuer is synced.
		/// </summary>
		public static int Intervalo = 0;
		/// <summary>
		/// Created in Start and shared by Pausa and Stop: Pausa waits on it with a timeout, and
		/// Stop sets it so a sleeping thread wakes at once. Nothing here resets it; Start replaces
		/// it with a fresh unsignalled one.
		/// </summary>
		private static ManualResetEvent _mre;
		/// <summary>
		/// Checked at the top of each loop iteration; once true, the loop breaks on its next check.
		/// </summary>
		private bool _parar;
		/// <summary>
		/// Marks a pass in progress; cleared in the loop's finally block and by Stop.
		/// </summary>
		private bool _sincronizando;
		/// <summary>
		/// Replaced on every AtualizarToken call with a client built for that issuer's proxy.
		/// </summary>
		private ApiZenrizoService _apiZenrizo;

		#endregion

		/// <summary>
		/// Resolves every repository through the instance service and initialises the log; no work
		/// starts until Start is called.
		/// </summary>
		public ZenrizoDominioService(Interfaces.IInstanciaService instanciaService)
		{
			ZenrizoDominioLog.Init();
			_pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
			_configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
			_configuracaoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<Configuracao>>();
			_configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();

			_objetoZenrizoDominioRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ObjetoZenrizoDominio>>();
			_objetoZenrizoDominioRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ObjetoZenrizoDominio>>();

			_movimentacaoRepositoryRead = instanciaService.RetornarInstancia<IMovimentacaoRepositoryRead>();
			_conhecimentoTransporteEletronicoRepositoryRead = instanciaService.RetornarInstancia<IConhecimentoTransporteEletronicoRepositoryRead>();
			_manifestoEletronicoDocumentoFiscalRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ManifestoEletronicoDocumentoFiscal>>();
			_parcelaRecebimentoRepositoryRead = instanciaService.RetornarInstancia<IParcelaRepositoryRead<ParcelaRecebimento>>();
			_parcelaPagamentoRepositoryRead = instanciaService.RetornarInstancia<IParcelaRepositoryRead<ParcelaPagamento>>();
		}

		/// <summary>
		/// Order matters: issuers must be loaded before tokens are refreshed, and the event must
		/// exist before the thread starts, because the thread's Pausa waits on it. An exception
		/// thrown before _thread.Start is swallowed and leaves the thread not started.
		/// </summary>
		public async Task Start()
		{
			try
			{
				CarregarEmpresas();
				await AtualizarTokens();

				// Lowest priority lets the sync loop yield CPU to other threads of the server
				// process.
				_thread = new Thread(ThreadSincronizarAsync)
				{
					Priority = ThreadPriority.Lowest
				};

				_parar = false;

				_mre = new ManualResetEvent(false);
				_thread.Start();
			}
			catch (Exception)
			{
				// ignored
			}
		}

		/// <summary>
		/// Returns early when the static list already holds issuers, so a second Start reuses the
		/// old list until Stop empties it. Otherwise it queries active persons matching the issuer
		/// specification, keeps only Emitente instances and stores an empty list rather than null
		/// when nothing matches.
		/// </summary>
		private void CarregarEmpresas()
		{
			if (_emitentes.Any()) { return; }
			_emitentes = _pessoaRepositoryRead
						 .Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo()))
						 .OfType<Emitente>()
						 .ToListEmptyWhenNull();
		}

		/// <summary>
		/// Tokens are refreshed only for issuers whose configuration has ZenrizoDominioValido set,
		/// one issuer at a time. The proxy comes from the server configuration with the same issuer
		/// id and is null when that configuration or its Geral group is missing.
		/// </summary>
		private async Task AtualizarTokens()
		{
			foreach (var emitente in _emitentes)
			{
				var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());
				if (!configuracao.Geral.ZenrizoDominioValido) { continue; }
				var proxy = _configuracaoServidorRepositoryRead.Get(emitente.Id.ToString())?.Geral?.ObterProxy();
				await AtualizarToken(proxy, configuracao);
			}
		}

		/// <summary>
		/// Requests a token with the client id, secret and audience from Constantes, which do not
		/// depend on the issuer. It then rebuilds the issuer's Dominio group, keeping the stored
		/// counter key, integration key and expiry time as they were and replacing only the token.
		/// </summary>
		private async Task AtualizarToken(IWebProxy proxy, Configuracao configuracao)
		{
			_apiZenrizo = new ApiZenrizoService(proxy);
			var obterTokenAcesso = ObterTokenDominio.Criar()
													.ComClientId(Constantes.GetClientId())
													.ComClientSecret(Constantes.GetClientSecret())
													.ComAudience(Constantes.GetAudience());
			// The continuation runs through ThreadPrincipal.Executar. A faulted request or an
			// empty access_token leaves the stored configuration unchanged, so the issuer keeps
			// whatever token it had before.
			await _apiZenrizo.PostAsync<TokenDominio>(obterTokenAcesso)
				  .ContinueWith(task => ThreadPrincipal.Executar(() =>
				  {
					  if (task.IsFaulted) { return; }
					  var result = task.Result;
					  if (string.IsNullOrEmpty(result.access_token)) { return; }
					  var chaveContador = FluentFactory<TipoFactory>.Init().SetarValor(configuracao.Geral.Dominio.ChaveContador.Valor).Criar<Texto>();
					  var chaveIntegracao = FluentFactory<TipoFactory>.Init().SetarValor(configuracao.Geral.Dominio.ChaveIntegracao.Valor).Criar<Texto>();
					  var tempoExpiracao = FluentFactory<TipoFactory>.Init().SetarValor(configuracao.Geral.Dominio.TempoExpiracao.Valor).Criar<DataHora>();
					  var token = FluentFactory<TipoFactory>.Init().SetarValor(result.access_token).Criar<Texto>();
					  var dominio = FluentFactory<GrupoConfiguracaoDominioFactory>.Init()
																				  .SetarChaveContador(chaveContador)
																				  .SetarChaveIntegracao(chaveIntegracao)
																				  .SetarTempoExpiracao(tempoExpiracao)
																				  .SetarToken(token)
																				  .Criar();
					  // Writes only the Geral.Dominio field of this configuration, so the other
					  // groups in the same document are not rewritten.
					  _configuracaoRepositoryWrite.AtualizarCampo<Dominio>(configuracao.Id, x => x.Geral.Dominio, dominio);
				  }));
		}

		/// <summary>
		/// Runs until _parar is set or an exception reaches its catch. Each pass visits issuers in
		/// list order, awaiting each one before the next, then sleeps through Pausa. Errors inside
		/// one issuer's sync are caught by SincronizarAsync and do not end the loop; an exception
		/// caught here is logged and ends it for good.
		/// </summary>
		private async void ThreadSincronizarAsync()
		{
			while (true)
			{
				try
				{
					if (_parar) { break; }
					// If a pass is still flagged, the loop waits another interval instead of
					// starting an overlapping pass.
					if (_sincronizando) { Pausa(); continue; }
					_sincronizando = true;
					foreach (var emitente in _emitentes)
					{
						await SincronizarAsync(emitente);
					}
				}
				catch (Exception e)
				{
					ZenrizoDominioLog.CriarLog(e.Message, true);
					break;
				}
				finally
				{
					// Cleared in finally so the flag is reset whether the pass ends normally or by
					// an exception.
					_sincronizando = false;
				}
				Pausa();
			}
		}

		/// <summary>
		/// Waits for Intervalo minutes or until Stop sets the event. In a test environment the
		/// interval is forced to 1 minute; otherwise an unset value of 0 becomes 30. Example:
		/// Intervalo = 0 outside tests gives a 30-minute wait, while with AmbienteTeste valid the
		/// wait is 1 minute even if Intervalo was 30.
		/// </summary>
		private static void Pausa()
		{
			if (AmbienteTeste.IsValid) { Intervalo = 1; }
			if (Intervalo == 0) { Intervalo = 30; }
			_mre.WaitOne(TimeSpan.FromMinutes(Intervalo));
		}

		/// <summary>
		/// Syncs one issuer in two stages: first it sends records not yet synced, then it polls
		/// results for records whose return is pending. Configuration and proxy are read again on
		/// every pass rather than cached from Start. Any exception is logged here and swallowed, so
		/// the remaining issuers are still processed.
		/// </summary>
		private async Task SincronizarAsync(Emitente emitente)
		{
			try
			{
				var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());
				if (!configuracao.Geral.ZenrizoDominioValido) { return; }
				var proxy = _configuracaoServidorRepositoryRead.Get(emitente.Id.ToString())?.Geral?.ObterProxy();
				var apiZenrizoDominioService = CriarApi(proxy);
				if (apiZenrizoDominioService.IsNull()) { return; }
				// The client gets the token and integration key stored by AtualizarToken, plus the
				// same proxy it was built with.
				apiZenrizoDominioService.SetarToken(configuracao.Geral.Dominio.Token.Valor);
				apiZenrizoDominioService.SetarChaveIntegracao(configuracao.Geral.Dominio.ChaveIntegracao.Valor);
				apiZenrizoDominioService.SetarProxy(proxy);
				// Unsynced records are filtered by issuer id. The list is never null, so an issuer
				// with nothing to send goes straight to the return polling.
				var objetosASincronizar = _objetoZenrizoDominioRepositoryRead
											.Find(ObjetoZenrizoDominioSpecifications.PorEmpresa(ObjetoZenrizoDominioSpecifications.PorNaoSincronizado(), emitente.Id))
											.ToListEmptyWhenNull();
				if (objetosASincronizar.Any())
				{
					// The three kinds are sent in a fixed order, each taken from the same list
					// with OfType. An exception rethrown by any of them skips the remaining kinds
					// and the return polling for this issuer.
					await SincronizarMovimentacoesAsync(apiZenrizoDominioService, emitente.Id.ToString(), objetosASincronizar.OfType<MovimentacaoSincronizacaoZenrizoDominio>());
					await SincronizarConhecimentosTransporteEletronicoAsync(apiZenrizoDominioService, objetosASincronizar.OfType<ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio>());
					await SincronizarManifestoEletronicoDocumentoFiscalAsync(apiZenrizoDominioService, emitente, objetosASincronizar.OfType<ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoDominio>());

					ZenrizoDominioLog.CriarLog("--- Sincronização finalizada ---", false);
				}
				// Queried after the send stage, so it sees the records as that stage wrote them.
				var objetosComRetornoPendente = _objetoZenrizoDominioRepositoryRead.Find(ObjetoZenrizoDominioSpecifications.PorEmpresa(ObjetoZenrizoDominioSpecifications.PorRetornoPendente(), emitente.Id)).ToListEmptyWhenNull();
				if (objetosComRetornoPendente.Any())
				{
					await ObterRetornoSincronizacaoAsync(apiZenrizoDominioService, objetosComRetornoPendente);
					ZenrizoDominioLog.CriarLog("--- Obtenção de retornos finalizada ---", false);
				}
			}
			catch (Exception e)
			{
				ZenrizoDominioLog.CriarLog($"SincronizarAsync: {e.Message}", true);
			}
		}

		/// <summary>
		/// Resets the shared interval to 30 minutes each time a client is built, so a value set
		/// elsewhere lasts only until the next issuer sync. Pausa still forces 1 minute in a test
		/// environment.
		/// </summary>
		private ApiZenrizoDominioService CriarApi(IWebProxy proxy)
		{
			Intervalo = 30;
			return new ApiZenrizoDominioService(proxy);
		}

		/// <summary>
		/// For each unsynced ParcelasSincronizacaoZenrizoDominio record of the company, it collects
		/// the receivable and payable installments settled on the record's date. It then finds the
		/// documents those installments belong to and sends all of them to EnviarBaixaParcelas in
		/// one Baixas batch. Each record is written back after its batch, and a failure is logged
		/// and rethrown.
		/// </summary>
		private async Task VerificarParcelasQuitadasAsync(ApiZenrizoDominioService api, string idEmpresa)
		{
			try
			{
				var parcelasQuitadas = _objetoZenrizoDominioRepositoryRead.Find(ObjetoZenrizoDominioSpecifications.PorTipo<ParcelasSincronizacaoZenrizoDominio>(ObjetoZenrizoDominioSpecifications.PorEmpresa(ObjetoZenrizoDominioSpecifications.PorNaoSincronizado(), HelperObjectId.TryParseReferencia(idEmpresa)))).ToListEmptyWhenNull();
				foreach (var parcelaQuitada in parcelasQuitadas)
				{
					// Only past days are sent: a record dated yesterday is processed, while one
					// dated today or later waits for a later run.
					if (parcelaQuitada.Data.Date >= DateTime.Now.Date) { continue; }
					var specRecebimento = ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
						ParcelaRecebimentoSpecifications.PorQuitacao(
							ParcelaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(idEmpresa),
							parcelaQuitada.Data.Date, parcelaQuitada.Data.Date
						)
					);

					var parcelasRecebimento = _parcelaRecebimentoRepositoryRead.Find(specRecebimento);
					var specPagamento = ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(idEmpresa);
					var parcelasPagamento = _parcelaPagamentoRepositoryRead.Find(
						ParcelaPagamentoSpecifications.PorSituacaoQuitada(
							ParcelaPagamentoSpecifications.PorQuitacao(
								specPagamento,
								parcelaQuitada.Data.Date, parcelaQuitada.Data.Date)
							));
					// Union drops duplicate references. The resulting list drives both the
					// movement query and the ConhecimentoTransporteEletronico filter below.
					var referencias = parcelasRecebimento.Select(x => x.Referencia)
														 .Union(parcelasPagamento.Select(x => x.Referencia))
														 .ToListEmptyWhenNull();
					var idsParcelasRecebimento = parcelasRecebimento.Select(x => x.Id);
					var idsParcelasPagamento = parcelasPagamento.Select(x => x.Id);
					var spec = MovimentacaoSpecification.PorMovimentacaoPagamentoRecebimentoEReferencia(referencias);
					var movimentacoes = _movimentacaoRepositoryRead.Find(spec).ToListEmptyWhenNull();
					var ctes = _conhecimentoTransporteEletronicoRepositoryRead.GetByFields(x => x.PagamentoRecebimento.Parcelas.Any(y => referencias.Contains(y.Referencia))).ToListEmptyWhenNull();
					// Maps each installment reference to the model and series of its document.
					// Documents that are not a DocumentoFiscal contribute a null model and series.
					var listaModeloSerieReferencia = new List<DadosModeloSerieReferencia>();
					foreach (var movimentacao in movimentacoes)
					{
						listaModeloSerieReferencia.AddRange(movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Select(parcela =>
							DadosModeloSerieReferencia.Criar()
								.ComModelo(movimentacao.To<DocumentoFiscal>()?.Modelo.Modelo)
								.ComSerie(movimentacao.To<DocumentoFiscal>()?.Serie)
								.ComReferenciaMovimentacao(parcela.Referencia)));
					}
					foreach (var cte in ctes)
					{
						listaModeloSerieReferencia.AddRange(cte.PagamentoRecebimento.Parcelas.Select(parcela =>
							DadosModeloSerieReferencia.Criar()
								.ComModelo(cte.To<DocumentoFiscal>()?.Modelo.Modelo)
								.ComSerie(cte.To<DocumentoFiscal>()?.Serie)
								.ComReferenciaMovimentacao(parcela.Referencia)));
					}
					// Receivables are typed 2 and payables 1. The CpfCnpj value fills the CNPJ
					// field unless the company is a natural person, and the CPF field unless it is
					// a legal person. Model and series come from the first map entry with the same
					// reference.
					var parcelasRecebidas = parcelasRecebimento.Select(parcelaRecebimento => Parcela.Criar()
							 .ComCnpj(parcelaRecebimento.Empresa.IsFisica ? string.Empty : parcelaRecebimento.Empresa.CpfCnpj)
							 .ComCpf(parcelaRecebimento.Empresa.IsJuridica ? string.Empty : parcelaRecebimento.Empresa.CpfCnpj)
							 .ComTipo(2)
							 .ComModelo(listaModeloSerieReferencia.FirstOrDefault(x => x.ReferenciaParcela.Equals(parcelaRecebimento.Referencia)).Modelo)
							 .ComSerie(listaModeloSerieReferencia.FirstOrDefault(x => x.ReferenciaParcela.Equals(parcelaRecebimento.Referencia)).Serie)
							 .ComSubserie(string.Empty)
							 .ComNumero(parcelaRecebimento.Documento)
							 .ComDataVencimento(parcelaRecebimento.Vencimento)
							 .ComDataPagamento(parcelaRecebimento.DataQuitacao)
							 .ComValorRecebido(parcelaRecebimento.ValorQuitacao)
							 .ComJuros(parcelaRecebimento.ValorJuroQuitado)
							 .ComMulta(parcelaRecebimento.ValorMultaQuitado)
							 .ComDesconto(parcelaRecebimento.Desconto)
							 .ComOutras(parcelaRecebimento.Acrescimo)
							 .ComHistoricoPagamento(parcelaRecebimento.Descricao)
							 .ComTituloParcela(parcelaRecebimento.ToDocumentoOrdem)
							.Build()).ToList();
					// Payables send no interest or fine, but add the supplier document taken from
					// parcelaPagamento.Pessoa.
					var parcelasPagas = parcelasPagamento.Select(parcelaPagamento => Parcela.Criar()
							 .ComCnpj(parcelaPagamento.Empresa.IsFisica ? string.Empty : parcelaPagamento.Empresa.CpfCnpj)
							 .ComCpf(parcelaPagamento.Empresa.IsJuridica ? string.Empty : parcelaPagamento.Empresa.CpfCnpj)
							 .ComTipo(1)
							 .ComModelo(listaModeloSerieReferencia.FirstOrDefault(x => x.ReferenciaParcela.Equals(parcelaPagamento.Referencia)).Modelo)
							 .ComSerie(listaModeloSerieReferencia.FirstOrDefault(x => x.ReferenciaParcela.Equals(parcelaPagamento.Referencia)).Serie)
							 .ComSubserie(string.Empty)
							 .ComNumero(parcelaPagamento.Documento)
							 .ComDataVencimento(parcelaPagamento.Vencimento)
							 .ComDataPagamento(parcelaPagamento.DataQuitacao)
							 .ComValorRecebido(parcelaPagamento.ValorQuitacao)
							 .ComDesconto(parcelaPagamento.Desconto)
							 .ComOutras(parcelaPagamento.Acrescimo)
							 .ComCnpjFornecedor(parcelaPagamento.Pessoa.CpfCnpj)
							 .ComHistoricoPagamento(parcelaPagamento.Descricao)
							 .ComTituloParcela(parcelaPagamento.ToDocumentoOrdem)
							.Build()).ToList();
					// Both lists go into a single batch. Union drops entries that are equal under
					// Parcela's equality, so such duplicates are sent once.
					var baixas = Baixas.Criar().ComInfBaixas(InfBaixas.Criar().AdicionarParcelas(parcelasPagas.Union(parcelasRecebidas))).Build();

					// On success the continuation stores the returned id and status on the record
					// and marks it synced with RetornoRecebido. A faulted request leaves the
					// record's fields as they were. The repository update follows the await in
					// both cases.
					await api.EnviarBaixaParcelas(baixas)
							 .ContinueWith(task => ThreadPrincipal.Executar(() =>
							 {
								 if (task.IsFaulted) { return; }
								 var result = task.Result;
								 parcelaQuitada.SetarIdDominio(result.id);
								 parcelaQuitada.SetarCodigoStatus(result.status.code);
								 parcelaQuitada.SetarDescricaoStatus(result.status.message);
								 parcelaQuitada.SetarStatusObjetoZenrizoDominio(StatusObjetoZenrizoDominio.RetornoRecebido);
								 parcelaQuitada.SetarSincronizado();
							 }));
					_objetoZenrizoDominioRepositoryWrite.Update(parcelaQuitada);

					ZenrizoDominioLog.CriarLog($"--- Enviou parcelas {parcelaQuitada.Data} ---", false);
				}
			}
			catch (Exception ex)
			{
				ZenrizoDominioLog.CriarLog($"VerificarParcelasQuitadasAsync: {ex.Message}", true);
				// Rethrows after logging so the caller stops its stage for this issuer.
				throw;
			}
		}


		/// <summary>
		/// Sends each movement record whose document can be built and has an XML, marking the
		/// record synced when the API answers. A record whose document cannot be loaded or
		/// converted is skipped without an update. A record without XML is written back without
		/// being marked.
		/// </summary>
		private async Task SincronizarMovimentacoesAsync(ApiZenrizoDominioService api, string idEmpresa, IEnumerable<MovimentacaoSincronizacaoZenrizoDominio> movimentacoes)
		{
			try
			{
				if (!movimentacoes.Any()) { return; }
				foreach (var movimentacaoSincronizar in movimentacoes)
				{
					var movimentacao = ObterMovimentacao(movimentacaoSincronizar.Referencia, idEmpresa);
					if (movimentacao.IsNull()) { continue; }
					if (movimentacao.xml_encontrado)
					{
						await api.EnviarArquivo(movimentacao)
								 .ContinueWith(task => ThreadPrincipal.Executar(() =>
								 {
									 if (task.IsFaulted) { return; }
									 var result = task.Result;
									 movimentacaoSincronizar.SetarIdDominio(result.id);
									 movimentacaoSincronizar.SetarCodigoStatus(result.status.code);
									 movimentacaoSincronizar.SetarDescricaoStatus(result.status.message);
									 movimentacaoSincronizar.SetarStatusObjetoZenrizoDominio(StatusObjetoZenrizoDominio.RetornoRecebido);
									 movimentacaoSincronizar.SetarSincronizado();
								 }));
					}
					_objetoZenrizoDominioRepositoryWrite.Update(movimentacaoSincronizar);
				}
			}
			catch (Exception ex)
			{
				ZenrizoDominioLog.CriarLog($"SincronizarMovimentacoes: {ex.Message}", true);
				throw;
			}
		}

		/// <summary>
		/// Loads the movement by its reference id and converts it with Morfar, using the company's
		/// PadraoNfse from the server configuration, or PadraoNfse.Nenhum when any step of that
		/// path is null. Returns null when the movement is missing, is not a DocumentoFiscal, or a
		/// step throws; the exception is logged, not raised.
		/// </summary>
		private MovimentacaoZenrizoDominio ObterMovimentacao(ObjectId id, string idEmpresa)
		{
			try
			{
				var movimentacao = _movimentacaoRepositoryRead.GetById(id);
				var padraoNfse = _configuracaoServidorRepositoryRead.Get(idEmpresa)?.NFe?.ParametrosNfse?.PadraoNfse ?? PadraoNfse.Nenhum;
				return movimentacao?.To<DocumentoFiscal>()?.Morfar(padraoNfse);
			}
			catch (Exception ex)
			{
				ZenrizoDominioLog.CriarLog($"ObterMovimentacoes: {ex.Message}", true);
				return null;
			}
		}
		/// <summary>
		/// Follows the same send-and-update flow as SincronizarMovimentacoesAsync, but converts
		/// through ObterConhecimentoTransporteEletronico, which takes no company setting.
		/// </summary>
		private async Task SincronizarConhecimentosTransporteEletronicoAsync(ApiZenrizoDominioService api, IEnumerable<ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio> ctes)
		{
			try
			{
				if (!ctes.Any()) { return; }
				foreach (var cteSincronizar in ctes)
				{
					var cte = ObterConhecimentoTransporteEletronico(cteSincronizar.Referencia);
					if (cte.IsNull()) { continue; }
					if (cte.xml_encontrado)
					{
						await api.EnviarArquivo(cte)
								 .ContinueWith(task => ThreadPrincipal.Executar(() =>
								 {
									 if (task.IsFaulted) { return; }
									 var result = task.Result;
									 cteSincronizar.SetarIdDominio(result.id);
									 cteSincronizar.SetarCodigoStatus(result.status.code);
									 cteSincronizar.SetarDescricaoStatus(result.status.message);
									 cteSincronizar.SetarStatusObjetoZenrizoDominio(StatusObjetoZenrizoDominio.RetornoRecebido);
									 cteSincronizar.SetarSincronizado();
								 }));
					}
					_objetoZenrizoDominioRepositoryWrite.Update(cteSincronizar);
				}
			}
			catch (Exception ex)
			{
				ZenrizoDominioLog.CriarLog($"SincronizarConhecimentosTransporteEletronico: {ex.Message}", true);
				throw;
			}
		}

		/// <summary>
		/// Returns null when the record is missing or Morfar throws; the exception is logged.
		/// </summary>
		private MovimentacaoZenrizoDominio ObterConhecimentoTransporteEletronico(ObjectId id)
		{
			try
			{
				var cte = _conhecimentoTransporteEletronicoRepositoryRead.GetById(id);
				return cte?.Morfar();
			}
			catch (Exception ex)
			{
				ZenrizoDominioLog.CriarLog($"ObterConhecimentosTransporteEletronico: {ex.Message}", true);
				return null;
			}
		}

		/// <summary>
		/// Follows the same send-and-update flow for manifest records. Conversion needs the
		/// issuer's CpfCnpj, which is passed on to Morfar.
		/// </summary>
		private async Task SincronizarManifestoEletronicoDocumentoFiscalAsync(ApiZenrizoDominioService api, Emitente emitente, IEnumerable<ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoDominio> mdfes)
		{
			try
			{
				if (!mdfes.Any()) { return; }
				foreach (var mdfeSincronizar in mdfes)
				{
					var mdfe = ObterManifestoEletronicoDocumentoFiscal(mdfeSincronizar.Referencia, emitente.CpfCnpj);
					if (mdfe.IsNull()) { continue; }
					if (mdfe.xml_encontrado)
					{
						await api.EnviarArquivo(mdfe)
								 .ContinueWith(task => ThreadPrincipal.Executar(() =>
								 {
									 if (task.IsFaulted) { return; }
									 var result = task.Result;
									 mdfeSincronizar.SetarIdDominio(result.id);
									 mdfeSincronizar.SetarCodigoStatus(result.status.code);
									 mdfeSincronizar.SetarDescricaoStatus(result.status.message);
									 mdfeSincronizar.SetarStatusObjetoZenrizoDominio(StatusObjetoZenrizoDominio.RetornoRecebido);
									 mdfeSincronizar.SetarSincronizado();
								 }));
					}
					_objetoZenrizoDominioRepositoryWrite.Update(mdfeSincronizar);
				}
			}
			catch (Exception ex)
			{
				ZenrizoDominioLog.CriarLog($"SincronizarManifestosEletronicoDocumentoFiscal: {ex.Message}", true);
				throw;
			}
		}

		/// <summary>
		/// Returns null when the manifest is missing or Morfar throws, logging the exception
		/// instead of raising it.
		/// </summary>
		private MovimentacaoZenrizoDominio ObterManifestoEletronicoDocumentoFiscal(ObjectId id, string cpfCnpjEmpresa)
		{
			try
			{
				var mdfe = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetById(id);
				return mdfe?.Morfar(cpfCnpjEmpresa);
			}
			catch (Exception ex)
			{
				ZenrizoDominioLog.CriarLog($"ObterManifestoEletronicoDocumentoFiscal: {ex.Message}", true);
				return null;
			}
		}

		/// <summary>
		/// Polls the result for each record that already has an IdDominio. Null records and records
		/// without an id are skipped and not rewritten.
		/// </summary>
		private async Task ObterRetornoSincronizacaoAsync(ApiZenrizoDominioService api, IEnumerable<ObjetoZenrizoDominio> objetosComRetornoPendente)
		{
			try
			{
				if (!objetosComRetornoPendente.Any()) { return; }
				foreach (var objetoComRetornoPendente in objetosComRetornoPendente)
				{
					if (objetoComRetornoPendente.IsNull()) { continue; }
					if (string.IsNullOrEmpty(objetoComRetornoPendente.IdDominio)) { continue; }
					var obterRetornoArquivo = ObterRetornoArquivo.Criar().ComIdDominio(objetoComRetornoPendente.IdDominio);
					await api.ObterRetornoArquivo(obterRetornoArquivo)
									.ContinueWith(task => ThreadPrincipal.Executar(() =>
									{
										if (task.IsFaulted) { return; }
										var result = task.Result;
										var statusFile = result.filesExpanded?.FirstOrDefault()?.apiStatus?.code;
										StatusObjetoZenrizoDominio status;
										// Status comes from the API code of the first expanded
										// file: SA2 or EA10 map to EnviadoSucesso, and SA1 maps to
										// RetornoRecebido. Anything else maps to
										// RetornoRecebidoComErro after being logged, including a
										// null code when filesExpanded is missing or empty.
										switch (statusFile)
										{
										case "SA2":
										case "EA10":
											status = StatusObjetoZenrizoDominio.EnviadoSucesso;
											break;
										case "SA1":
											status = StatusObjetoZenrizoDominio.RetornoRecebido;
											break;
										default:
											ZenrizoDominioLog.CriarLog($"Código de retorno: {result.filesExpanded?.FirstOrDefault()?.apiStatus?.code}", true);
											status = StatusObjetoZenrizoDominio.RetornoRecebidoComErro;
											break;
										}
										// The overall response status and the per-file API status
										// are stored separately on the record.
										objetoComRetornoPendente.SetarCodigoStatus(result.status.code);
										objetoComRetornoPendente.SetarDescricaoStatus(result.status.message);
										objetoComRetornoPendente.SetarStatusObjetoZenrizoDominio(status);
										// EA10 is stored as SA2 with a fixed message, so both
										// codes that map to EnviadoSucesso are stored alike. Any
										// other code and its message are copied as returned.
										objetoComRetornoPendente.SetarCodigoStatusApi(result.filesExpanded?.FirstOrDefault()?.apiStatus?.code == "EA10" ? "SA2" : result.filesExpanded?.FirstOrDefault()?.apiStatus?.code);
										objetoComRetornoPendente.SetarDescricaoStatusApi(result.filesExpanded?.FirstOrDefault()?.apiStatus?.code == "EA10" ? "Arquivo armazenado na API." : result.filesExpanded?.FirstOrDefault()?.apiStatus?.message);
									}));
					// Written back after the await whether or not the request failed.
					_objetoZenrizoDominioRepositoryWrite.Update(objetoComRetornoPendente);
				}
			}
			catch (Exception ex)
			{
				ZenrizoDominioLog.CriarLog($"ObterRetornoSincronizacaoAsync: {ex.Message}", true);
				throw;
			}
		}

		/// <summary>
		/// Sets the stop flag and the event so a sleeping thread wakes and exits at its next check.
		/// It then waits up to 3 seconds for the thread before aborting it. Emptying the static
		/// issuer list makes the next Start load issuers again. Any exception raised here is
		/// swallowed.
		/// </summary>
		public void Stop()
		{
			try
			{
				_sincronizando = false;
				_parar = true;
				_mre.Set();

				_thread?.Join(3000);
				_thread?.Abort();
				_emitentes = Enumerable.Empty<Emitente>();
			}
			catch (Exception)
			{
				// ignored
			}
		}
	}
}
