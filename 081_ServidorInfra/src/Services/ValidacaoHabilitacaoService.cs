/*
 * Drives license (habilitação) validation for the server. ValidarHabilitacaoAsync runs the full
 * chain of checks once, reloads Habilitacao and checks the MEI and activity-branch rules. It then
 * starts two timers that publish events every 12 hours and every hour. The handlers subscribed in
 * the constructor rerun a subset of the checks when those events arrive. Inside the chained steps,
 * failures are turned into MostrarErroEPararServicoEvent publications instead of being rethrown.
 * Habilitacao is shared state that is replaced whenever info.dat is rewritten, and Dispose stops
 * both timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Events;
using MelriRa.Distributed.Wcf.Main.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Function;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaCnpj;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
	public class ValidacaoHabilitacaoService
	{
		public const string CnpjZenrizo = "00.000.000/0001-01";
		public const string CnpjTeste1 = "00.000.000/0001-02";
		public const string CnpjTeste2 = "00.000.000/0001-03";
		public const string CnpjTeste3 = "00.000.000/0001-04";
		public const string CnpjTeste4 = "00.000.000/0001-05";
		public const string CnpjTeste5 = "00.000.000/0001-06";
		private readonly BlackList _blackList;
		private readonly IEventPublisher _eventPublisher;
		private readonly IInstanciaService _instanciaService;
		/// <summary>
		/// Replaced after info.dat is downloaded and after the first validation pass, so it always
		/// reflects the instance service's current Habilitacao.
		/// </summary>
		public Habilitacao Habilitacao;
		private readonly IRegistroWindowsService _registro;
		private readonly IValidacaoLocacaoService _validacaoLocacaoService;
		private readonly IValidacaoDemonstracaoRevendaService _validacaoDemonstracaoRevendaService;
		private readonly IValidacaoSistemaService _validacaoSistemaService;
		private readonly ValidacaoArquivoInfoService _validacaoInfoService;
		/// <summary>
		/// Timer subscriptions; disposing them stops the recurring events.
		/// </summary>
		private IDisposable _disposable;
		private IDisposable _disposableArquivoHabilitacao;

		
		/// <summary>
		/// Builds the sub-services from the instance service and subscribes the recurring handlers.
		/// Each instance adds its own subscriptions, which the timers started in
		/// ValidarHabilitacaoAsync then feed.
		/// </summary>
		public ValidacaoHabilitacaoService(IInstanciaService instanciaService)
		{
			this._instanciaService = instanciaService;
			this._eventPublisher = instanciaService.RetornarInstancia<IEventPublisher>();
			this._registro = instanciaService.RetornarInstancia<IRegistroWindowsService>();
			this.Habilitacao = instanciaService.RetornarInstancia<Habilitacao>();
			this._blackList = new BlackList(instanciaService.RetornarInstancia<MelriRa.Infrastructure.Crosscutting.Wrapper.IFileIoWrapper>(), instanciaService.RetornarInstancia<MelriRa.Infrastructure.Crosscutting.Wrapper.IHashWrapper>());
			this._validacaoInfoService = new ValidacaoArquivoInfoService(Habilitacao);
			this._validacaoLocacaoService = new ValidacaoLocacaoService(instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>(), this._eventPublisher);
			this._validacaoSistemaService = new ValidacaoSistemaService(instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>(), instanciaService.RetornarInstancia<IPessoaRepositoryRead>(), this._eventPublisher);
			this._validacaoDemonstracaoRevendaService = new ValidacaoDemonstracaoRevendaService(instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>());
			// Handlers are handed to ThreadPrincipal.Executar instead of running inside the
			// subscription callback.
			this._eventPublisher.GetEvent<VerificacaoRecorrenteDeProcessosEvent>().Subscribe(e => ThreadPrincipal.Executar(this.ExecutarProcessosRecorrentesHabilitacao));
			this._eventPublisher.GetEvent<VerificacaoRecorrenteDeProcessosDoArquivoHabilitacaoEvent>().Subscribe(e => ThreadPrincipal.Executar(this.ExecutarProcessosRecorrentesHabilitacaoDoArquivoHabilitacao));
		}

		/// <summary>
		/// Continuation for a task. It publishes nothing for tasks that completed or were
		/// cancelled. For a faulted task it publishes the message of the exception picked by
		/// HelperException.GetLastException.
		/// </summary>
		private void MostrarErroEPararServico(Task task)
		{
			if (!task.IsFaulted) return;
			this._eventPublisher.Publish(new MostrarErroEPararServicoEvent(HelperException.GetLastException(task.Exception).Message));
		}

		/// <summary>
		/// Valida o arquivo de habilitação.
		/// </summary>
		/// <returns>Task</returns>
		public async Task ValidarHabilitacaoAsync()
		{
			// Steps run first because DownloadInfoAsync may rewrite info.dat. Habilitacao is
			// therefore fetched again before the activity-branch check, which throws straight to
			// the caller.
			await this.ExecutarPassosValidacaoHabilitacaoAsync();
			this.Habilitacao = this._instanciaService.RetornarInstancia<Habilitacao>();
			this.ValidarSistemaRamoAtividade();
			// Old timers are disposed before new ones are created, so repeated calls do not stack
			// intervals. Observable.Interval fires its first tick only after one full period.
			this._disposable?.Dispose();
			this._disposable = Observable.Interval(TimeSpan.FromHours(12)).Subscribe(x =>
			{
				this._eventPublisher.Publish(new VerificacaoRecorrenteDeProcessosEvent());
			});
			this._disposableArquivoHabilitacao?.Dispose();
			this._disposableArquivoHabilitacao = Observable.Interval(TimeSpan.FromHours(1)).Subscribe(x =>
			{
				this._eventPublisher.Publish(new VerificacaoRecorrenteDeProcessosDoArquivoHabilitacaoEvent());
			});
			this.MostrarMensagemHabilitacao();
		}

		private bool IsMei
		{
			get
			{
				return this.Habilitacao.DadosArquivoHabilitacao.IsMei;
			}
		}

		private bool IsComercio
		{
			get
			{
				return this.Habilitacao.DadosArquivoHabilitacao.Matriz.RamoAtividade == RamoDeAtividade.Comercio;
			}
		}

		private bool IsRestaurante
		{
			get
			{
				return this.Habilitacao.DadosArquivoHabilitacao.Matriz.RamoAtividade == RamoDeAtividade.Restaurante;
			}
		}

		private bool IsHotel
		{
			get
			{
				return this.Habilitacao.DadosArquivoHabilitacao.Matriz.RamoAtividade == RamoDeAtividade.Hotel;
			}
		}

        private bool IsPet
        {
            get
            {
                return this.Habilitacao.DadosArquivoHabilitacao.Matriz.RamoAtividade == RamoDeAtividade.Pet;
            }
        }

        private bool IsOtica
        {
            get
            {
                return this.Habilitacao.DadosArquivoHabilitacao.Matriz.RamoAtividade == RamoDeAtividade.Otica;
            }
        }

		/// <summary>
		/// Compares each company's CpfCnpj with the constants after passing both through
		/// RemoveCaracteresAlfanumerico. It is true when any company matches any constant, and the
		/// list is rebuilt on every read.
		/// </summary>
		private bool IsCnpjTeste
		{
			get
			{
				var cnpjsTeste = new List<string>
                {
                    ValidacaoHabilitacaoService.CnpjZenrizo.RemoveCaracteresAlfanumerico(),
					ValidacaoHabilitacaoService.CnpjTeste1.RemoveCaracteresAlfanumerico(),
					ValidacaoHabilitacaoService.CnpjTeste2.RemoveCaracteresAlfanumerico(),
					ValidacaoHabilitacaoService.CnpjTeste3.RemoveCaracteresAlfanumerico(),
					ValidacaoHabilitacaoService.CnpjTeste4.RemoveCaracteresAlfanumerico(),
					ValidacaoHabilitacaoService.CnpjTeste5.RemoveCaracteresAlfanumerico(),
				};

				return new List<string>(this.Habilitacao.Empresas.Select(empresa => empresa.CpfCnpj.RemoveCaracteresAlfanumerico())).Any(cnpj => cnpj.In(cnpjsTeste.ToArray()));
			}
		}

        private void ValidarSistemaRamoAtividade()
        {
            // An MEI license must be in one of the five listed branches; for example, an MEI whose
            // branch is none of these throws here.
            if (this.IsMei && !this.IsComercio && !this.IsRestaurante && !this.IsPet && !this.IsHotel && !this.IsOtica)
                throw new Exception("Arquivo de habilitação para MEI e ramo de atividade inválido.");

            // Hotel and Pet are accepted only with Sistema.Pro or Sistema.ProZenrizo.
            if (this.IsHotel && this.Habilitacao.DadosArquivoHabilitacao.Sistema != Sistema.Pro && this.Habilitacao.DadosArquivoHabilitacao.Sistema != Sistema.ProZenrizo)
                throw new Exception("Ramo de atividade 'Hotel' não é compatível com essa versão do sistema.");

            if (this.IsPet && this.Habilitacao.DadosArquivoHabilitacao.Sistema != Sistema.Pro && this.Habilitacao.DadosArquivoHabilitacao.Sistema != Sistema.ProZenrizo)
                throw new Exception("Ramo de atividade 'Pet' não é compatível com essa versão do sistema.");
        }

		/// <summary>
		/// Uses the Matriz data from the reloaded Habilitacao.
		/// </summary>
		private void MostrarMensagemHabilitacao()
		{
			var mensagem = $"Registrado para {this.Habilitacao.DadosArquivoHabilitacao.Matriz.RazaoSocial} {this.Habilitacao.DadosArquivoHabilitacao.Matriz.Cnpj}";
			this._instanciaService.RetornarInstancia<IEventPublisher>().Publish(new MostrarMensagemEvent(mensagem));
		}

		/// <summary>
		/// Every 12 hours it reruns the demonstration, download and blacklist steps. The serial,
		/// system and rental checks each publish a stop event on failure, and the sequence then
		/// carries on, because the continuations complete normally.
		/// </summary>
		private async void ExecutarProcessosRecorrentesHabilitacao()
		{
			await this.VerificarAmbienteDemonstracaoRevendaAsync();
			await this.DownloadInfoAsync();
			await this.LerEValidarBlackListAsync();
			try
			{
				this.ValidarSerialNaBlackList();
			}
			catch (Exception ex)
			{
				this._eventPublisher.Publish(new MostrarErroEPararServicoEvent(HelperException.GetLastException(ex).Message));
			}
			
			await this.ValidarSistemaAsync().ContinueWith(task =>
			{
				if (!task.IsFaulted) return;
				this._eventPublisher.Publish(new MostrarErroEPararServicoEvent(HelperException.GetLastException(task.Exception).Message));
			});

			await this.VerificarLocacaoAsync().ContinueWith(this.MostrarErroEPararServico);
			this.VerificarIntegridadeSistema();
		}

		/// <summary>
		/// The hourly check covers only the date limits.
		/// </summary>
		private void ExecutarProcessosRecorrentesHabilitacaoDoArquivoHabilitacao()
		{
			try
			{
				this.ValidarDataLimite();
			}
			catch (Exception ex)
			{
				this._eventPublisher.Publish(new MostrarErroEPararServicoEvent(HelperException.GetLastException(ex).Message));
			}
		}

		private async Task ExecutarPassosValidacaoHabilitacaoAsync()
		{
			try
			{
				// A test environment whose companies include a test CNPJ skips every step below.
				var cnpjJaValidado = AmbienteTeste.IsValid && this.IsCnpjTeste;
				
				if (cnpjJaValidado) return;

				// Order matters: the signature is checked before the download replaces the file,
				// and the date and blacklist checks read the resulting Habilitacao. The first
				// throw jumps to the catch and skips the remaining steps.
				await this.VerificarAmbienteDemonstracaoRevendaAsync();
				this.ValidarInfo();
				await this.DownloadInfoAsync();
				this.ValidarDataLimite();
				await this.LerEValidarBlackListAsync();
				this.ValidarSerialNaBlackList();
				this.MostrarAvisoDeValidade();
				this.VerificarIntegridadeDosArquivosNaPasta();
				await this.VerificarLocacaoAsync();
				this.VerificarIntegridadeSistema();
				
				// The continuation publishes the system failure itself, so it never reaches the
				// outer catch.
				await this.ValidarSistemaAsync().ContinueWith(task =>
				{
					if (!task.IsFaulted) return;
					this._eventPublisher.Publish(new MostrarErroEPararServicoEvent(HelperException.GetLastException(task.Exception).Message));
				});
			}
			catch (Exception ex)
			{
				// Publishes ex.Message directly, unlike the continuations, which go through
				// HelperException.GetLastException.
				this._eventPublisher.Publish(new MostrarErroEPararServicoEvent(ex.Message));
			}
		}

		/// <summary>
		/// Throws when Habilitacao.Validar returns false.
		/// </summary>
		private void ValidarInfo()
		{
			if (!this.Habilitacao.Validar())
				throw new Exception("Assinatura do arquivo de habilitação inválida.");
		}

		/// <summary>
		/// Skipped in the reseller demonstration environment. An empty response leaves info.dat
		/// untouched. API and file errors are only logged, and the finally step validates whatever
		/// file ends up in place, so that step can still throw.
		/// </summary>
		private async Task DownloadInfoAsync()
		{
			if (AmbienteDemonstracaoRevenda.IsValid) return;

			try
			{
				var json = ObterArquivoHabilitacao.Criar().ComSerial(this.Habilitacao.Serial);
				var returnObj = await new ApiZenrizoService(this._instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>().GetProxyMatriz()).Post<string>(json);

				if (!string.IsNullOrEmpty(returnObj))
				{
					var caminho = Path.Combine(ConstantesDeNomes.DiretorioServidor, "info.dat");
					// Moves the current info.dat to info_old.dat after deleting any older backup,
					// so the new content is written to a fresh info.dat.
					ValidacaoHabilitacaoService.RenomearArquivo(Path.Combine(ConstantesDeNomes.DiretorioServidor, "info_old.dat"), caminho);

					try
					{
						returnObj.CriarArquivoXml(caminho);
						// Reloads and validates the new file before keeping it.
						this.Habilitacao = this._instanciaService.RetornarInstancia<Habilitacao>();
						this.ValidarInfo();
					}
					catch (Exception)
					{
						// On failure, deletes the new info.dat and moves the backup back to
						// info.dat.
						ValidacaoHabilitacaoService.RenomearArquivo(caminho, Path.Combine(ConstantesDeNomes.DiretorioServidor, "info_old.dat"));
					}
				}
			}
			catch (Exception ex)
			{
				LoggerFactory.CreateLog().LogError("Erro ao salvar arquivo de habilitação", ex);
			}
			finally
			{
				this.ValidarInfo();
			}
		}

		/// <summary>
		/// Renomeia os arquivos info.dat e info_old.dat.
		/// </summary>
		/// <param name="arquivoNovo">Novo nome do arquivo</param>
		/// <param name="arquivoAntigo">Nome antigo do arquivo</param>
		public static void RenomearArquivo(string arquivoNovo, string arquivoAntigo)
		{
			if (File.Exists(arquivoNovo))
				File.Delete(arquivoNovo);

			if (!File.Exists(arquivoAntigo))
				return;

			File.Move(arquivoAntigo, arquivoNovo);
		}

		/// <summary>
		/// Checks every company before failing. Each company's error message is appended with a
		/// newline, and one combined exception is thrown at the end. A company without Carteira or
		/// Ie is checked with an empty Ie number.
		/// </summary>
		private void ValidarDataLimite()
		{
			var mensagemErro = string.Empty;
			foreach (var empresa in this.Habilitacao.Empresas)
			{
				try
				{
					this.Habilitacao.ValidarDataLimite(empresa.CpfCnpj.RemoveCaracteresAlfanumerico(), empresa.Carteira?.Ie?.Numero ?? string.Empty);
				}
				catch (Exception ex)
				{
					mensagemErro += $"{ex.Message}\n";
				}
			}
			if (!string.IsNullOrEmpty(mensagemErro)) throw new Exception(mensagemErro);
		}

		private async Task LerEValidarBlackListAsync()
		{
			try
			{
				// A failed download or save is only logged, and the check then falls back to the
				// blacklist already stored.
				try
				{
					var returnObj = await new ApiZenrizoService(this._instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>().GetProxyMatriz()).GetAsync(ObterBlackList.Criar().EndPoint);
					if (!string.IsNullOrEmpty(returnObj))
						this._blackList.Salvar(returnObj);
				}
				catch (Exception ex)
				{
					LoggerFactory.CreateLog().LogError("Erro ao obter blacklist", ex);
				}

				// Any failure, including an invalid or empty stored list, becomes one exception
				// naming the blacklist file.
				if (!this._blackList.Validar())
					throw new Exception();
			}
			catch (Exception)
			{
				throw new Exception(string.Format("Arquivo {0} é inválido e/ou está vazio.", this._blackList.Nome));
			}
		}

		/// <summary>
		/// ValidarSerial returning true means the serial is listed. The Matriz serial is checked
		/// first, then each filial, and the first listed serial throws.
		/// </summary>
		private void ValidarSerialNaBlackList()
		{
			if (this._blackList.ValidarSerial(this.Habilitacao.DadosArquivoHabilitacao.Serial))
				throw new Exception(string.Format("Serial {0} suspenso. Entre em contato com o revendedor autorizado.", this.Habilitacao.DadosArquivoHabilitacao.Serial));

			foreach (var item in this.Habilitacao.DadosArquivoHabilitacao.Filiais)
			{
				if (this._blackList.ValidarSerial(item.Serial))
					throw new Exception(string.Format("Serial {0} suspenso. Entre em contato com o revendedor autorizado.", item.Serial));
			}
		}

		private void MostrarAvisoDeValidade()
		{
			var diasAteDataLimite = this._validacaoInfoService.DiasAteDataLimite();

			// A warning is published only when 0 to 30 days remain, inclusive. For example, 31
			// days or -1 day publishes nothing.
			if (diasAteDataLimite < 0 || diasAteDataLimite > 30)
				return;

			this._eventPublisher.Publish(new MostrarAvisoServerEvent("A licença de uso atual está próxima da data limite. " +
			                                                          string.Format("Após {0:dd/MM/yyyy} o sistema será bloqueado. ", this.Habilitacao.DataLimite) +
			                                                          "Entre em contato com o revendedor autorizado."));
		}

		/// <summary>
		/// Skipped for test CNPJs. It hashes the installed files in the process's current directory
		/// and compares the result with the hash stored in the registry under "Servidor G6"; any
		/// difference throws.
		/// </summary>
		private void VerificarIntegridadeDosArquivosNaPasta()
		{
			if (IsCnpjTeste)
				return;

			var dadosSistemaBase = this._registro.RetornarDadosSistemaSemValidacao("Servidor G6");
			var hashDaPastaBase = ControleDeHash.GerarHashDosArquivosInstalados(Directory.GetCurrentDirectory(), true);

			if (hashDaPastaBase != dadosSistemaBase.Hash)
				throw new Exception("Integridade dos arquivos perdida");
		}

		private void VerificarMEI()
		{
			if (!this.Habilitacao.DadosArquivoHabilitacao.IsMei)
				return;

			ConsultaCnpjServiceFactory
			.Create(this._instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>().GetProxyMatriz()).ConsultarWsPrimario
			(this.Habilitacao.Matriz.Cnpj, obj =>
			{
				if (obj is Exception)
					return;

				var info = obj as ConsultaCnpjInfo;

				if (info.IsNotNull() && info.IsMEI)
					return;

				var msg = $"Sistema {this.Habilitacao.Matriz.Sistema.Descricao} inválido!\n" +
						  $"Empresa: {info?.RazaoSocial ?? this.Habilitacao.Matriz.Nome}\n" +
						  $"CNPJ: {this.Habilitacao.Matriz.CpfCnpjFormatado}\n" +
						  $"Natureza jurídica: {info?.NaturezaJuridica ?? string.Empty}";

				this._eventPublisher.Publish(new MostrarErroEPararServicoEvent(msg));
			});
		}

		/// <summary>
		/// Runs only for rental licenses. The rental file is processed first, and monitoring of the
		/// serial starts afterwards.
		/// </summary>
		private async Task VerificarLocacaoAsync()
		{
			if (!this.Habilitacao.DadosArquivoHabilitacao.Matriz.Locacao)
				return;

			await this._validacaoLocacaoService.ProcessarArquivoLocacaoAsync(this.Habilitacao.Serial);
			this._validacaoLocacaoService.Monitorar(this.Habilitacao.Serial);
		}

		/// <summary>
		/// Hands the license data to the system service's integrity monitor.
		/// </summary>
		private void VerificarIntegridadeSistema()
		{
			this._validacaoSistemaService.MonitorarIntegridadeSistema(this.Habilitacao.DadosArquivoHabilitacao);
		}

		/// <summary>
		/// Skipped for test CNPJs.
		/// </summary>
		private async Task ValidarSistemaAsync()
		{
			if (IsCnpjTeste)
				return;

			await this._validacaoSistemaService.ValidarSistemaAsync(this.Habilitacao.DadosArquivoHabilitacao);
		}

		/// <summary>
		/// Runs only in the reseller demonstration environment. The notice is published only when
		/// renewal and validation succeed. A faulted renewal publishes nothing, and because the
		/// continuation completes normally, the failure does not reach the caller.
		/// </summary>
		private async Task VerificarAmbienteDemonstracaoRevendaAsync()
		{
			if (!AmbienteDemonstracaoRevenda.IsValid) return;
			await this._validacaoDemonstracaoRevendaService
				.ProcessarArquivoDemonstracaoRevendaAsync(this.Habilitacao.Serial, this.Habilitacao.Matriz.CpfCnpjFormatado)
				.ContinueWith(task =>
				{
					if(task.IsFaulted) return;
					this._eventPublisher.Publish(new MostrarAvisoServerEvent($"Ambiente de demonstração da revenda ativado.{Environment.NewLine}" +
																			 $"Ramo de atividade: {this.Habilitacao.DadosArquivoHabilitacao.Matriz.RamoAtividade.RetornarDescricao()}")
					);
				});
		}

		/// <summary>
		/// Stops both timers and clears the fields, so a later ValidarHabilitacaoAsync creates new
		/// ones. The event subscriptions made in the constructor are left in place.
		/// </summary>
		public void Dispose()
		{
			this._disposable?.Dispose();
			this._disposable = null;
			this._disposableArquivoHabilitacao?.Dispose();
			this._disposableArquivoHabilitacao = null;
		}
	}
}
