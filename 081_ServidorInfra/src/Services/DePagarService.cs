/*
 * Sends pending payable-boleto changes for every active emitter to the external payables API from
 * a background thread. Start loads the emitters once and launches a lowest-priority loop that runs
 * through them and then waits up to a minute. For each emitter, a client is built from that
 * company's configuration, its unsynchronized DePagar records are read in Id order, and each
 * record is sent according to its situation. A successful send marks the record synchronized, and
 * a definitive API rejection marks it rejected. Stop sets the stop flag, signals the wait handle
 * to wake the loop, and clears the emitter cache.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.DePagar;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Servidor.Infra.Services
{
	public class DePagarService : Servidor.Infra.Interfaces.IDePagarService
	{
		private readonly IRepositoryRead<DePagar> _dePagarRepositoryRead;
		private readonly IRepositoryBaseWrite<DePagar> _dePagarRepositoryWrite;
		private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
		private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
		private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
		private readonly IRepositoryWrite<Boleto> _boletoRepositoryWrite;
		private readonly IRepositoryRead<Boleto> _boletoRepositoryRead;

		public DePagarService(IInstanciaService instanciaService)
		{
			DePagarApiLog.Init();
			_dePagarRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<DePagar>>();
			_dePagarRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<DePagar>>();
			_pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
			_configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
			_configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
			_boletoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Boleto>>();
			_boletoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<Boleto>>();
		}

		/// <summary>
		/// Static, so the cache is shared by all instances; CarregarEmpresas queries only while it
		/// is empty, and Stop empties it so the next Start reloads.
		/// </summary>
		private static IEnumerable<Emitente> _emitentes = new List<Emitente>();

		private System.Threading.Thread _thread;
		/// <summary>
		/// Pausa blocks on this handle, and Stop sets it so a pending wait returns at once instead
		/// of running out its minute.
		/// </summary>
		private static System.Threading.ManualResetEvent _mre;
		private bool _parar;
		/// <summary>
		/// Guards against starting a pass while one is still marked as running; the finally block
		/// clears it after every pass.
		/// </summary>
		private bool _sincronizando;
		/// <summary>
		/// Replaced for each emitter by SincronizarAsync, so
		/// EnviarAtualizacoesParaPlataformaDePagarAsync always calls the client for the emitter
		/// being processed.
		/// </summary>
		private ApiDePagarService _api;

		public void Start()
		{
			try
			{
				CarregarEmpresas();

				_thread = new System.Threading.Thread(ThreadSincronizarAsync)
				{
					Priority = System.Threading.ThreadPriority.Lowest
				};
				_parar = false;
				// Created before the thread starts because Pausa uses it on the first cycle.
				_mre = new System.Threading.ManualResetEvent(false);
				_thread.Start();
			}
			catch (Exception)
			{
			}
		}

		private void CarregarEmpresas()
		{
			if (_emitentes.Any())
				return;

			_emitentes = _pessoaRepositoryRead
				.Find(PessoaSpecifications.PorEmitente(
					EntitySpecification<Pessoa>.Ativo()))
				.OfType<Emitente>()
				.ToListEmptyWhenNull();
		}

		private async void ThreadSincronizarAsync()
		{
			while (true)
			{
				try
				{
					if (_parar)
						break;

					if (_sincronizando)
					{
						Pausa();
						continue;
					}

					_sincronizando = true;

					foreach (var emitente in _emitentes)
					{
						await SincronizarAsync(emitente);
					}
				}
				catch (Exception ex)
				{
					// An exception reaching this point logs and ends the loop for good, and only a
					// new Start brings it back.
					DePagarApiLog.CriarLog(ex.Message, true);
					break;
				}
				finally
				{
					_sincronizando = false;
				}

				Pausa();
			}
		}

		private static void Pausa()
		{
			_mre.WaitOne(TimeSpan.FromMinutes(1));
		}

		private async Task SincronizarAsync(Emitente emitente)
		{
			try
			{
				_api = CriarApi(emitente.Id.ToString());
				// No client means this emitter is skipped for this cycle.
				if (_api.IsNull())
					return;

				var atualizacoes = _dePagarRepositoryRead
					.Find(DePagarSpecifications.PorEmpresa(
						DePagarSpecifications.PorNaoSincronizado(),
						emitente.Id))
					.OrderBy(x => x.Id)
					.ToListEmptyWhenNull();

				if (atualizacoes.Any())
				{
					await SincronizarBoletosAsync(atualizacoes);

					DePagarApiLog.CriarLog("--- Sincronização finalizada ---", false);
				}
			}
			catch (Exception ex)
			{
				DePagarApiLog.CriarLog($"SincronizarAsync: {ex.Message}", true);
			}
		}

		private ApiDePagarService CriarApi(string idEmpresa)
		{
			return new ApiDePagarService(
				_configuracaoRepositoryRead.Get(idEmpresa),
				_configuracaoServidorRepositoryRead.Get(idEmpresa));
		}

		/// <summary>
		/// Sends in pages of 100, one record at a time. For example, 250 records give pages of 100,
		/// 100 and 50, and the empty fourth page ends the loop. Errors are logged and rethrown, so
		/// SincronizarAsync logs them again.
		/// </summary>
		private async Task SincronizarBoletosAsync(IEnumerable<DePagar> atualizacoes)
		{
			try
			{
				if (!atualizacoes.Any())
					return;

				var pagina = 0;

				while (true)
				{
					var filtro = atualizacoes
						.Skip(pagina * 100)
						.Take(100);

					if (!filtro.Any())
						break;

					foreach (var dePagar in filtro)
					{
						await EnviarAtualizacoesParaPlataformaDePagarAsync(dePagar);
					}

					pagina++;
				}
			}
			catch (Exception ex)
			{
				DePagarApiLog.CriarLog($"SincronizarBoletos: {ex.Message}", true);
				throw;
			}
		}

		private async Task EnviarAtualizacoesParaPlataformaDePagarAsync(DePagar dePagar)
		{
			try
			{
				switch (dePagar.Situacao)
				{
					case SituacaoBoletoDePagar.Pago:
						// After the platform settles the boleto, any local Boleto whose
						// ParcelaReceberReferencia matches this record is deactivated and settled
						// too.
						await _api.EfetuarBaixaBoleto(dePagar.IdDePagar);
						{
							var boleto = _boletoRepositoryRead.FindOne(
								new DirectSpecification<Boleto>(p => 
									p.ParcelaReceberReferencia == dePagar.ParcelaReferencia));
	
							if (boleto.IsNotNull())
							{
								boleto.Desativar();
								boleto.Baixar();
	
								_boletoRepositoryWrite.Update(boleto);
							}
						}

						// Reached only if the API call did not throw. On a failure the record
						// stays unsynchronized and is read again next cycle, unless the rejection
						// is definitive.
						dePagar.SetarSincronizado();
						_dePagarRepositoryWrite.Update(dePagar);
						break;
					case SituacaoBoletoDePagar.Cancelado:
						// A cancellation is sent to the platform with the same settlement call as
						// a payment.
						await _api.EfetuarBaixaBoleto(dePagar.IdDePagar);

						dePagar.SetarSincronizado();
						_dePagarRepositoryWrite.Update(dePagar);

						DePagarApiLog.CriarLog($"Boleto {dePagar.IdDePagar} baixado na plataforma por troca de conta da parcela", false);
						break;
					case SituacaoBoletoDePagar.VencimentoAlterado:
						await _api.AlterarVencimentoBoleto(
							dePagar.IdDePagar,
							dePagar.DataVencimento,
							dePagar.IdempotencyKey);

						dePagar.SetarSincronizado();
						_dePagarRepositoryWrite.Update(dePagar);

						DePagarApiLog.CriarLog($"Vencimento do boleto {dePagar.IdDePagar} alterado para {dePagar.DataVencimento:dd/MM/yyyy}", false);
						break;
					default:
						// Any other situation throws, and the catch below handles it the same way
						// as an API failure.
						throw new Exception("Fluxo não implementado para DePagar");
				}
			}
			catch (Exception ex)
			{
				var mensagem = $"Erro atualizando boleto {dePagar.IdDePagar}: {ex.Message}";

				// Only a definitive rejection is stored on the record, which stops it being sent
				// again; other errors are just logged.
				if (RejeicaoDefinitiva(ex))
				{
					dePagar.SetarRejeitado(ex.Message);
					_dePagarRepositoryWrite.Update(dePagar);

					mensagem = $"{mensagem} - rejeitado pela plataforma, não será reenviado.";
				}

				DePagarApiLog.CriarLog(mensagem, true);
			}
		}

		private static bool RejeicaoDefinitiva(Exception ex)
		{
			// Inspects the exception returned by HelperException.GetLastException. Anything that
			// is not an ApiDePagarException yields false.
			var apiEx = HelperException.GetLastException(ex) as ApiDePagarException;

			return apiEx?.RejeicaoDefinitiva ?? false;
		}

		/// <summary>
		/// Sets the stop flag before signalling the handle, so the woken loop sees it and breaks,
		/// then waits up to three seconds for the thread.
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

				// Clears the cache so the next Start queries emitters again.
				_emitentes = Enumerable.Empty<Emitente>();
			}
			catch (Exception)
			{
			}
		}
	}
}
