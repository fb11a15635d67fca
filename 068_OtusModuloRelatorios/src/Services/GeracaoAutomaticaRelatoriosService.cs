/*
 * Generates the previous month's PDF reports selected in the automation settings, writes them to a
 * per-company folder named after the month of the run, and sends one notification listing the
 * files. Executar checks the configured day and asks the backend whether this month was already
 * done. It then walks every module's reports and keeps only those implementing
 * IRelatorioGeracaoAutomatica. ObterExecucoes picks which parameter templates to run for each
 * report; DefinirPeriodo and MontarNomeArquivo prepare each generation. The month is recorded on
 * the backend only when no report failed, so a failure leaves it open for a later call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using Otus.Modulo.Relatorios.ViewModels;

namespace Otus.Modulo.Relatorios.Services {
	/// <summary>
	/// Executa silenciosamente a geração automática dos relatórios configurados em Configurações > Automação.
	/// Roda uma única vez por mês (registrado no backend) e aguarda o dia configurado antes de liberar a geração.
	/// Cada relatório configurado selecionado é gerado (PDF gravado em Impressos, na pasta de geração automática da empresa)
	/// com o período de referência sendo o mês anterior.
	/// </summary>
	public class GeracaoAutomaticaRelatoriosService: IGeracaoAutomaticaRelatoriosService {
		private readonly IWService _service;
		private readonly IImpressaoRelatorioService _impressaoRelatorioService;

		public GeracaoAutomaticaRelatoriosService(IWService service, IImpressaoRelatorioService impressaoRelatorioService) {
			_service = service;
			_impressaoRelatorioService = impressaoRelatorioService;
		}

		public void Executar() {
			try {
				var automacao = DadosSistema.ConfiguracaoDto?.Automacao;
				if (automacao == null) {
					return;
				}

				var hoje = DateTime.Now;
				// A missing day setting counts as 0, so any day passes; with the day set to 10,
				// calls on days 1 to 9 return here.
				if (hoje.Day < (automacao.DiaGeracaoAutomatica?.Valor ?? 0)) {
					return;
				}

				var empresaReferencia = DadosSistema.EmpresaLogada.CpfCnpj;
				if (_service.Canal<IAutomacaoModuleService, bool>(s => s.JaGerouRelatoriosNoMes(empresaReferencia, hoje.Year, hoje.Month))) {
					return;
				}

				// Each element of the configured value becomes a key through ToString(). A null
				// value gives an empty set and ends the run. The keys must match those built by
				// RelatorioChave.Montar in ObterExecucoes.
				var chavesConfiguradas = new HashSet<string>((automacao.RelatoriosGeracaoAutomatica?.Valor as System.Collections.IEnumerable ?? Enumerable.Empty<object>()).OfType<object>().Select(x => x.ToString()));
				if (!chavesConfiguradas.Any()) {
					return;
				}

				AutomacaoLog.Init();
				var enviarParaPortal = automacao.EnviarRelatoriosParaPortalContador?.Valor ?? false;
				// Both bounds start from the first of the current month. In March the period runs
				// from 1 February to the end of February's last day. In January, AddMonths and
				// AddDays cross back into December of the previous year.
				var periodoInicio = new DateTime(hoje.Year, hoje.Month, 1).AddMonths(-1);
				var periodoFim = new DateTime(hoje.Year, hoje.Month, 1).AddDays(-1).ToFinalDia();
				// The folder uses the month of the run, not the reported month, so February's
				// reports generated in March go into a folder ending in -03.
				var pasta = Path.Combine(ConstantesDeNomes.DiretorioSistema, "Impressos", empresaReferencia, "GeracaoAutomatica", $"{hoje.Year}-{hoje.Month:00}");

				if (!Directory.Exists(pasta)) {
					Directory.CreateDirectory(pasta);
				}

				// The templates are fetched once, blocking on the task, and shared by every report
				// in the loop.
				var templates = _service.Canal<IRelatorioModuleService, Task<IEnumerable<RelatorioParametroTemplateDto>>>(s => s.ObterTemplatesParametros()).Result.ToListEmptyWhenNull();
				var algumaFalhou = false;
				var caminhosGerados = new List<string>();
				foreach (var itemModulo in ItemModuloValueObject.ObterTodos()) {
					// Declared outside the inner try so the catch can log the last report reached.
					// It stays null if the failure happens before the first report.
					string titulo = null;
					// One try covers a whole module, so a failing report skips the rest of that
					// module's reports while the other modules still run.
					try {
						itemModulo.SetarService(_service);
						foreach (var relatorio in itemModulo.Relatorios.Itens) {
							titulo = ((IViewModelImprimir)relatorio).TituloRelatorio;
							if (!(relatorio is IRelatorioGeracaoAutomatica)) {
								continue;
							}

							var execucoes = ObterExecucoes(itemModulo, relatorio, templates, chavesConfiguradas);
							if (!execucoes.Any()) {
								continue;
							}

							// The report's starting parameter values are captured once and
							// restored before each template, so values set by one template don't
							// leak into the next.
							var valoresIniciais = TemplateParametros.ObterValores(relatorio).ToList();
							foreach (var template in execucoes) {
								TemplateParametros.AplicarValores(relatorio, valoresIniciais);
								TemplateParametros.Aplicar(relatorio, template);
								// The period is applied after the template so the previous month
								// overrides any dates the template sets.
								DefinirPeriodo(relatorio, periodoInicio, periodoFim);
								var caminho = Path.Combine(pasta, MontarNomeArquivo(itemModulo, relatorio, template, periodoInicio, periodoFim));

								_impressaoRelatorioService.GerarRelatorioAutomaticoAsync((IViewModelItemImprimirRelatorio)relatorio, caminho, enviarParaPortal, periodoInicio, periodoFim).Wait();
								// A path is added only after its generation finished without
								// throwing.
								caminhosGerados.Add(caminho);
							}
						}
					} catch (Exception ex) {
						// Errors whose innermost message is "Acesso negado." are skipped without a
						// log and without marking failure, so they don't block recording the
						// month.
						if (!HelperException.GetLastException(ex).Message.Equals("Acesso negado.")) {
							AutomacaoLog.CriarLog($"Erro ao gerar relatório '{titulo}' automaticamente {HelperException.GetLastException(ex).Message}", false);
							algumaFalhou = true;
						}
					}
				}

				if (!algumaFalhou) {
					_service.Canal<IAutomacaoModuleService>(s => s.RegistrarGeracaoRelatorios(empresaReferencia, hoje.Year, hoje.Month));
				}

				// The notification is sent whenever at least one file was made, even if other
				// reports failed.
				if (caminhosGerados.Any()) {
					Notificar(caminhosGerados, pasta, hoje.Year, hoje.Month);
				}
			} catch (Exception ex) {
				AutomacaoLog.CriarLog($"Erro ao executar rotina de geração de relatórios automaticamente {HelperException.GetLastException(ex).Message}", false);
			}
		}

		/// <summary>
		/// The identifier uses the run's year and unpadded month, so a run in March ends in _3.
		/// Mensagem carries the folder path and Detalhes lists one file name per line.
		/// </summary>
		private void Notificar(IEnumerable<string> caminhos, string pasta, int ano, int mes) {
			var quantidade = caminhos.Count();
			var detalhes = string.Join(Environment.NewLine, caminhos.Select(Path.GetFileName));
			var notificacao = new NotificacaoMensagemDto {
				Identificador = $"relatorios_{ano}_{mes}",
				Titulo = "Geração automática de relatórios",
				MensagemNotificacaoToast = quantidade + " relatório(s) gerado(s) com sucesso",
				Mensagem = pasta,
				DataHora = DateTime.Now,
				IdEmpresa = DadosSistema.EmpresaLogada.Id,
				TipoMensagemNotificacao = TipoMensagemNotificacao.GeracaoAutomaticaRelatorios,
				Detalhes = detalhes
			};

			_service.Canal<IAutomacaoModuleService>(s => s.EnviarNotificacao(notificacao));
		}

		/// <summary>
		/// When IsExactlyObject matches IRelatorioPeriodo, the report sets its own period.
		/// Otherwise the code writes into its DataViewModel parameters.
		/// </summary>
		private static void DefinirPeriodo(IRelatorioParametros relatorio, DateTime inicio, DateTime fim) {
			if (relatorio.IsExactlyObject<IRelatorioPeriodo>()) {
				var relatorioPeriodo = relatorio.To<IRelatorioPeriodo>();
				relatorioPeriodo.DefinirPeriodo(inicio, fim);
				return;
			}

			var datas = relatorio.Parametros.OfType<DataViewModel>().ToList();
			if (!datas.Any()) {
				return;
			}

			// The start date is the first date parameter whose title contains inicial or inicio,
			// otherwise the first one; the end date matches final or fim, otherwise the last one.
			// With a single date parameter both refer to the same object, which ends up holding
			// fim.
			var inicial = datas.FirstOrDefault(d => PeriodoHelper.TituloContem(d.Titulo, "inicial", "inicio")) ?? datas.First();
			var final = datas.FirstOrDefault(d => PeriodoHelper.TituloContem(d.Titulo, "final", "fim")) ?? datas.Last();

			inicial.DataHora = inicio;
			final.DataHora = fim;
		}

		/// <summary>
		/// Template-specific keys win: if any of the report's templates is selected, exactly those
		/// are returned. Otherwise a report-level key (null template name) selects the first
		/// template by name. If the report has no templates, that FirstOrDefault yields null, the
		/// list holds one null entry and the report still runs once.
		/// </summary>
		private static List<RelatorioParametroTemplateDto> ObterExecucoes(ItemModulo itemModulo, IRelatorioParametros relatorio, IEnumerable<RelatorioParametroTemplateDto> templates, ICollection<string> selecionadas) {
			var lista = new List<RelatorioParametroTemplateDto>();
			var moduloChave = itemModulo.Modulo.Descricao;
			var relatorioChave = ((IViewModelImprimir)relatorio).GetType().FullName;
			var doRelatorio = TemplateParametros.ObterDoRelatorio(templates, moduloChave, relatorio).ToList();
			foreach (var template in doRelatorio) {
				if (selecionadas.Contains(RelatorioChave.Montar(moduloChave, relatorioChave, template.Nome))) {
					lista.Add(template);
				}
			}

			if (lista.Any()) {
				return lista;
			}

			if (selecionadas.Contains(RelatorioChave.Montar(moduloChave, relatorioChave, null))) {
				lista.Add(doRelatorio.OrderBy(t => t.Nome).FirstOrDefault());
			}

			return lista;
		}

		/// <summary>
		/// Builds "module - title[ - template]", replaces characters that are invalid in file names
		/// with '_', then lets PeriodoHelper add the period before the .pdf extension.
		/// </summary>
		private static string MontarNomeArquivo(ItemModulo itemModulo, IRelatorioParametros relatorio, RelatorioParametroTemplateDto template, DateTime periodoInicio, DateTime periodoFim) {
			var titulo = itemModulo.Modulo.Descricao + " - " + ((IViewModelImprimir)relatorio).TituloRelatorio;
			if (template != null) {
				titulo += " - " + template.Nome;
			}

			foreach (var invalido in Path.GetInvalidFileNameChars()) {
				titulo = titulo.Replace(invalido, '_');
			}

			return PeriodoHelper.MontarNomeComPeriodo(titulo, periodoInicio, periodoFim) + ".pdf";
		}
	}
}
