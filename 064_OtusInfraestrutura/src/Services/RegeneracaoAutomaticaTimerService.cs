/*
 * Runs three independent periodic jobs that regenerate scale, price-check terminal and electronic
 * label files. Iniciar first calls Parar, then checks the Gerencial flag, the client config and
 * the automation settings, and for each kind with its switch on and a positive interval it loads
 * the matching module and starts a Timer. Each tick uses a lock plus a flag to skip a run while
 * the previous one of the same kind is still going. The tick then calls Processar, which re-reads
 * the client config, asks the server whether anything changed since the last generation and
 * generates the file only if it did. Afterwards it saves either the new generation date or a
 * consecutive-failure count, and alerts once when that count reaches three.
 */
#region Usings

using System;
using System.Threading;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Modularity;

#endregion

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Minuteria de regeneração automática dos arquivos de balança, terminal de consulta e
    /// etiquetas eletrônicas. Só age no Gerencial, se a automação tiver o respectivo intervalo
    /// configurado e o respectivo switch de "este terminal" estiver ativo. Verifica
    /// periodicamente se houve alteração desde a última geração, no âmbito da tabela de preço
    /// de referência, gerando o arquivo com as configurações da Config Client deste terminal
    /// somente quando houver algo para atualizar.
    /// </summary>
    public class RegeneracaoAutomaticaTimerService : IRegeneracaoAutomaticaTimerService
    {
        /// <summary>
        /// Module names passed to IModuleManager.LoadModule in Iniciar; a module is loaded only
        /// when its kind is switched on for this terminal with a positive interval.
        /// </summary>
        private const string ModuloBalanca = "GeradorArquivoBalancaModulo";
        private const string ModuloTerminalConsulta = "GeradorArquivoTerminalConsultaModulo";
        private const string ModuloEtiquetas = "GeradorArquivoEtiquetasModulo";
        /// <summary>
        /// Compared with ==, so the alert fires once per failure streak: counts 1 and 2 only log, 3
        /// notifies, and 4, 5 and later only log until a success resets the count to 0.
        /// </summary>
        private const int LimiteTicksFalhaParaNotificar = 3;

        private readonly IUnityContainer _container;
        private readonly IWService _service;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// Null whenever that kind is not scheduled; Parar disposes the timers and sets them back
        /// to null.
        /// </summary>
        private Timer _timerBalanca;
        private Timer _timerTerminalConsulta;
        private Timer _timerEtiquetas;
        /// <summary>
        /// Set under the matching lock and cleared in the tick's finally, so a tick that fires
        /// while the previous run of the same kind is still working returns at once instead of
        /// overlapping it.
        /// </summary>
        private bool _processandoBalanca;
        private bool _processandoTerminalConsulta;
        private bool _processandoEtiquetas;
        /// <summary>
        /// One lock per kind, so a slow scale run never holds back terminal or label ticks.
        /// </summary>
        private readonly object _lockBalanca = new object();
        private readonly object _lockTerminalConsulta = new object();
        private readonly object _lockEtiquetas = new object();

        /// <summary>
        /// Only stores dependencies; nothing is scheduled until Iniciar runs.
        /// </summary>
        public RegeneracaoAutomaticaTimerService(IUnityContainer container, IWService service, IConfiguracaoClientService configuracaoClientService)
        {
            _container = container;
            _service = service;
            _configuracaoClientService = configuracaoClientService;
        }

        public void Iniciar()
        {
            // Stops any running timers first, so calling Iniciar again replaces them instead of
            // stacking new ones. Any early return below leaves all three kinds stopped.
            Parar();

            if (!DadosSistema.IsGerencial)
                return;

            // A null service or a null config means no timer is created.
            ConfiguracaoClient configClient = _configuracaoClientService?.ObterConfiguracao();
            if (configClient == null)
                return;

            AutomacaoDto automacao = DadosSistema.ConfiguracaoDto?.Automacao;
            if (automacao == null)
                return;

            // A missing or non-positive interval disables this kind even when the terminal switch
            // is on.
            int intervaloBalancaMinutos = automacao.IntervaloRegeneracaoBalancaMinutos?.Valor ?? 0;
            if (configClient.GerarArquivosBalancaAutomaticamenteNesteTerminal && intervaloBalancaMinutos > 0)
            {
                try
                {
                    // Só o módulo deste terminal é carregado sob demanda, e somente se a automação está ativa — evita o carregamento de um .dll desnecessário
                    _container.Resolve<IModuleManager>().LoadModule(ModuloBalanca);

                    // Converts minutes to milliseconds, for example 15 min × 60 × 1000 = 900000
                    // ms.
                    int intervaloMilissegundos = intervaloBalancaMinutos * 60 * 1000;
                    // The due time equals the period, so the first run happens one full interval
                    // after Iniciar rather than immediately.
                    _timerBalanca = new Timer(TickBalanca, null, intervaloMilissegundos, intervaloMilissegundos);
                }
                catch (Exception ex)
                {
                    // A failure to load the module or create the timer is only logged, and the
                    // other kinds are still attempted.
                    AutomacaoLog.CriarLog("Falha ao carregar módulo de balança para geração do arquivo: " + HelperException.GetLastException(ex).Message);
                }
            }

            // Same gating as the scale kind, using the terminal interval and this terminal's
            // switch.
            int intervaloTerminalMinutos = automacao.IntervaloRegeneracaoTerminalConsultaMinutos?.Valor ?? 0;
            if (configClient.GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal && intervaloTerminalMinutos > 0)
            {
                try
                {
                    _container.Resolve<IModuleManager>().LoadModule(ModuloTerminalConsulta);

                    int intervaloMilissegundos = intervaloTerminalMinutos * 60 * 1000;
                    _timerTerminalConsulta = new Timer(TickTerminalConsulta, null, intervaloMilissegundos, intervaloMilissegundos);
                }
                catch (Exception ex)
                {
                    AutomacaoLog.CriarLog("Falha ao carregar módulo de terminal de consulta para geração do arquivo: " + HelperException.GetLastException(ex).Message);
                }
            }

            // Same gating as the scale kind, using the label interval and this terminal's switch.
            int intervaloEtiquetasMinutos = automacao.IntervaloRegeneracaoEtiquetasMinutos?.Valor ?? 0;
            if (configClient.GerarArquivosEtiquetasAutomaticamenteNesteTerminal && intervaloEtiquetasMinutos > 0)
            {
                try
                {
                    _container.Resolve<IModuleManager>().LoadModule(ModuloEtiquetas);

                    int intervaloMilissegundos = intervaloEtiquetasMinutos * 60 * 1000;
                    _timerEtiquetas = new Timer(TickEtiquetas, null, intervaloMilissegundos, intervaloMilissegundos);
                }
                catch (Exception ex)
                {
                    AutomacaoLog.CriarLog("Falha ao carregar módulo de etiquetas eletrônicas para geração do arquivo: " + HelperException.GetLastException(ex).Message);
                }
            }
        }

        /// <summary>
        /// Disposing a System.Threading.Timer stops future callbacks, but a callback already
        /// running still finishes.
        /// </summary>
        public void Parar()
        {
            _timerBalanca?.Dispose();
            _timerBalanca = null;

            _timerTerminalConsulta?.Dispose();
            _timerTerminalConsulta = null;

            _timerEtiquetas?.Dispose();
            _timerEtiquetas = null;
        }

        /// <summary>
        /// Runs on a thread-pool thread. A tick skipped by the busy flag is not queued, so the next
        /// attempt comes one period later.
        /// </summary>
        private void TickBalanca(object state)
        {
            lock (_lockBalanca)
            {
                if (_processandoBalanca)
                    return;
                _processandoBalanca = true;
            }

            try
            {
                ProcessarBalanca();
            }
            catch (Exception ex)
            {
                AutomacaoLog.CriarLog("Erro no processo de geração de balança: " + HelperException.GetLastException(ex).Message);
            }
            finally
            {
                // Reset in finally so that an exception does not block every later tick.
                _processandoBalanca = false;
            }
        }

        /// <summary>
        /// Re-checks the conditions on every tick because the config can change after Iniciar.
        /// Turning the switch off stops the work, but the timer keeps firing.
        /// </summary>
        private void ProcessarBalanca()
        {
            if (!DadosSistema.IsGerencial)
                return;

            ConfiguracaoClient configClient = _configuracaoClientService.ObterConfiguracao();
            if (!configClient.GerarArquivosBalancaAutomaticamenteNesteTerminal)
                return;

            // With no target directory the tick does nothing and counts no failure.
            if (string.IsNullOrEmpty(configClient.DiretorioGeradorArquivoBalanca))
                return;

            // The server is asked with the last generation date and the reference price table.
            // False means nothing is generated and the stored date and failure count stay as they
            // are.
            bool houveAlteracao = _service.Canal<IAutomacaoModuleService, bool>(s => s.HouveAlteracaoParaArquivoBalanca(configClient.DataUltimaGeracaoBalanca, configClient.TabelaPrecoBalancaReferencia));
            if (!houveAlteracao)
                return;

            // An empty reference table id becomes TabelaPrecoDtoNull instead of a TabelaPrecoDto
            // with an empty Id.
            var filtros = new GeradorArquivoBalancaDto
            {
                TabelaPreco = !string.IsNullOrEmpty(configClient.TabelaPrecoBalancaReferencia) ? new TabelaPrecoDto { Id = configClient.TabelaPrecoBalancaReferencia } : new TabelaPrecoDtoNull(),
                Marca = configClient.BalancaArquivoBalanca,
                Departamento = configClient.DepartamentoArquivoBalanca,
                PadraoArquivoAlnolor = configClient.PadraoArquivoAlnolor,
                ImprimirDataNaEmbalagemDaEtiqueta = configClient.ImprimirDataEmbalagemArquivoBalanca
            };

            // The generator is resolved only here, after the module was loaded in Iniciar.
            IGeradorArquivosBalancaService geradorArquivosBalancaService = _container.Resolve<IGeradorArquivosBalancaService>();

            // .Result blocks this thread until generation ends. An exception thrown here goes to
            // TickBalanca's log and is not added to the failure count.
            ResultadoGeracaoArquivosBalanca resultado = geradorArquivosBalancaService.GerarAsync(filtros, configClient.DiretorioGeradorArquivoBalanca).Result;

            // Recarrega a configuração para preservar alterações feitas pelo usuário enquanto a geração ocorria
            ConfiguracaoClient configAtual = _configuracaoClientService.ObterConfiguracao();
            // Success stamps the current time as the last generation and resets the streak to 0.
            if (resultado.Sucesso)
            {
                configAtual.SetarDataUltimaGeracaoBalanca(DateTime.Now);
                configAtual.SetarTicksFalhaGeracaoBalanca(0);
                _configuracaoClientService.Salvar(configAtual);
            }
            else
            {
                // The count comes from the config read before generation and is written into the
                // reloaded one. For example, a stored 2 becomes 3, which is saved and triggers the
                // alert.
                int novaContagem = configClient.TicksFalhaGeracaoBalanca + 1;
                configAtual.SetarTicksFalhaGeracaoBalanca(novaContagem);
                _configuracaoClientService.Salvar(configAtual);

                AutomacaoLog.CriarLog($"Falha ao gerar arquivos de balança (tentativa {novaContagem}): {resultado.MensagemErro}");

                // Only the exact threshold notifies, so the alert is not repeated on every later
                // failed tick.
                if (novaContagem == LimiteTicksFalhaParaNotificar)
                {
                    NotificarFalha("Geração automática de arquivos de balança", "Falhas consecutivas na geração dos arquivos de balança", resultado.MensagemErro, TipoMensagemNotificacao.Automacao);
                }
            }
        }

        /// <summary>
        /// Same busy-flag guard as TickBalanca, using the terminal flag and lock.
        /// </summary>
        private void TickTerminalConsulta(object state)
        {
            lock (_lockTerminalConsulta)
            {
                if (_processandoTerminalConsulta)
                    return;
                _processandoTerminalConsulta = true;
            }

            try
            {
                ProcessarTerminalConsulta();
            }
            catch (Exception ex)
            {
                AutomacaoLog.CriarLog("Erro no processo de geração de terminal de consulta: " + HelperException.GetLastException(ex).Message);
            }
            finally
            {
                _processandoTerminalConsulta = false;
            }
        }

        /// <summary>
        /// Mirrors ProcessarBalanca for the terminal, with only the table and Marca as filters.
        /// </summary>
        private void ProcessarTerminalConsulta()
        {
            if (!DadosSistema.IsGerencial)
                return;

            ConfiguracaoClient configClient = _configuracaoClientService.ObterConfiguracao();
            if (!configClient.GerarArquivosTerminalConsultaAutomaticamenteNesteTerminal)
                return;

            if (string.IsNullOrEmpty(configClient.DiretorioGeradorArquivoTerminalConsulta))
                return;

            // False means no generation this tick, and the terminal date and failure count stay
            // unchanged.
            bool houveAlteracao = _service.Canal<IAutomacaoModuleService, bool>(s => s.HouveAlteracaoParaArquivoTerminalConsulta(configClient.DataUltimaGeracaoTerminalConsulta, configClient.TabelaPrecoTerminalConsultaReferencia));
            if (!houveAlteracao)
                return;

            var filtros = new GeradorArquivoTerminalConsultaDto
            {
                TabelaPreco = !string.IsNullOrEmpty(configClient.TabelaPrecoTerminalConsultaReferencia) ? new TabelaPrecoDto { Id = configClient.TabelaPrecoTerminalConsultaReferencia } : new TabelaPrecoDtoNull(),
                Marca = configClient.TerminalConsultaArquivoTerminalConsulta
            };

            IGeradorArquivosTerminalConsultaService geradorArquivosTerminalConsultaService = _container.Resolve<IGeradorArquivosTerminalConsultaService>();

            // Blocks until done. A thrown exception is logged by TickTerminalConsulta and does not
            // count as a failure.
            ResultadoGeracaoArquivosTerminalConsulta resultado = geradorArquivosTerminalConsultaService.GerarAsync(filtros, configClient.DiretorioGeradorArquivoTerminalConsulta).Result;

            // Recarrega a configuração para preservar alterações feitas pelo usuário enquanto a geração ocorria
            ConfiguracaoClient configAtual = _configuracaoClientService.ObterConfiguracao();
            if (resultado.Sucesso)
            {
                configAtual.SetarDataUltimaGeracaoTerminalConsulta(DateTime.Now);
                configAtual.SetarTicksFalhaGeracaoTerminalConsulta(0);
                _configuracaoClientService.Salvar(configAtual);
            }
            else
            {
                // Increments the count read before generation and stores it in the reloaded
                // config, alerting at exactly 3.
                int novaContagem = configClient.TicksFalhaGeracaoTerminalConsulta + 1;
                configAtual.SetarTicksFalhaGeracaoTerminalConsulta(novaContagem);
                _configuracaoClientService.Salvar(configAtual);

                AutomacaoLog.CriarLog($"Falha ao gerar arquivos de terminal de consulta (tentativa {novaContagem}): {resultado.MensagemErro}");

                if (novaContagem == LimiteTicksFalhaParaNotificar)
                {
                    NotificarFalha("Geração automática de arquivos de terminal de consulta", "Falhas consecutivas na geração dos arquivos de terminal de consulta", resultado.MensagemErro, TipoMensagemNotificacao.Automacao);
                }
            }
        }

        /// <summary>
        /// Same busy-flag guard as TickBalanca, using the label flag and lock.
        /// </summary>
        private void TickEtiquetas(object state)
        {
            lock (_lockEtiquetas)
            {
                if (_processandoEtiquetas)
                    return;
                _processandoEtiquetas = true;
            }

            try
            {
                ProcessarEtiquetas();
            }
            catch (Exception ex)
            {
                AutomacaoLog.CriarLog("Erro no processo de geração de etiquetas eletrônicas: " + HelperException.GetLastException(ex).Message);
            }
            finally
            {
                _processandoEtiquetas = false;
            }
        }

        /// <summary>
        /// Mirrors ProcessarBalanca for electronic labels, adding the EAN-only option to the
        /// filters.
        /// </summary>
        private void ProcessarEtiquetas()
        {
            if (!DadosSistema.IsGerencial)
                return;

            ConfiguracaoClient configClient = _configuracaoClientService.ObterConfiguracao();
            if (!configClient.GerarArquivosEtiquetasAutomaticamenteNesteTerminal)
                return;

            if (string.IsNullOrEmpty(configClient.DiretorioGeradorArquivoEtiquetas))
                return;

            // False means nothing changed for the label reference table, so no file is written and
            // the counters stay unchanged.
            bool houveAlteracao = _service.Canal<IAutomacaoModuleService, bool>(s => s.HouveAlteracaoParaArquivoEtiquetas(configClient.DataUltimaGeracaoEtiquetas, configClient.TabelaPrecoEtiquetasReferencia));
            if (!houveAlteracao)
                return;

            // An empty reference table id falls back to TabelaPrecoDtoNull, as in the other kinds.
            var filtros = new GeradorArquivoEtiquetasDto
            {
                TabelaPreco = !string.IsNullOrEmpty(configClient.TabelaPrecoEtiquetasReferencia) ? new TabelaPrecoDto { Id = configClient.TabelaPrecoEtiquetasReferencia } : new TabelaPrecoDtoNull(),
                Marca = configClient.EtiquetaEletronicaArquivoEtiquetas,
                Departamento = configClient.DepartamentoArquivoEtiquetas,
                SomenteComEan = configClient.GerarSomenteProdutosComEanEtiquetas,
            };

            IGeradorArquivosEtiquetasService geradorArquivosEtiquetasService = _container.Resolve<IGeradorArquivosEtiquetasService>();

            // Blocks until done. Exceptions go to TickEtiquetas' log and leave the failure count
            // untouched.
            ResultadoGeracaoArquivosEtiquetas resultado = geradorArquivosEtiquetasService.GerarAsync(filtros, configClient.DiretorioGeradorArquivoEtiquetas).Result;

            // Recarrega a configuração para preservar alterações feitas pelo usuário enquanto a geração ocorria
            ConfiguracaoClient configAtual = _configuracaoClientService.ObterConfiguracao();
            if (resultado.Sucesso)
            {
                configAtual.SetarDataUltimaGeracaoEtiquetas(DateTime.Now);
                configAtual.SetarTicksFalhaGeracaoEtiquetas(0);
                _configuracaoClientService.Salvar(configAtual);
            }
            else
            {
                // Same streak rule: the previous count plus one is saved into the reloaded config,
                // and the alert fires at exactly 3.
                int novaContagem = configClient.TicksFalhaGeracaoEtiquetas + 1;
                configAtual.SetarTicksFalhaGeracaoEtiquetas(novaContagem);
                _configuracaoClientService.Salvar(configAtual);

                AutomacaoLog.CriarLog($"Falha ao gerar arquivos de etiquetas eletrônicas (tentativa {novaContagem}): {resultado.MensagemErro}");

                if (novaContagem == LimiteTicksFalhaParaNotificar)
                {
                    NotificarFalha("Geração automática de arquivos de etiquetas eletrônicas", "Falhas consecutivas na geração dos arquivos de etiquetas eletrônicas", resultado.MensagemErro, TipoMensagemNotificacao.Automacao);
                }
            }
        }

        /// <summary>
        /// Envia ao usuário, pelo serviço de automação, o alerta de falhas consecutivas de geração
        /// de arquivo de balança, de terminal de consulta ou de etiquetas eletrônicas. Tolerante a
        /// falhas para não interromper a minuteria.
        /// </summary>
        private void NotificarFalha(string titulo, string mensagem, string detalhes, TipoMensagemNotificacao tipo)
        {
            // Any error while building or sending the alert is only logged, so the calling
            // Processar still returns normally and the failure count already saved stays.
            try
            {
                // The identifier joins the title with the current year and month digits, so alerts
                // of the same kind in the same month share one identifier. With no logged company,
                // IdEmpresa is an empty string, and null details become an empty string.
                var dto = new NotificacaoMensagemDto
                {
                    Identificador = $"{titulo}_{DateTime.Now:yyyyMM}",
                    Titulo = titulo,
                    MensagemNotificacaoToast = mensagem,
                    Mensagem = mensagem,
                    DataHora = DateTime.Now,
                    IdEmpresa = DadosSistema.EmpresaLogada?.Id ?? string.Empty,
                    TipoMensagemNotificacao = tipo,
                    Detalhes = detalhes ?? string.Empty
                };
                _service.Canal<IAutomacaoModuleService>(s => s.EnviarNotificacao(dto));
            }
            catch (Exception ex)
            {
                AutomacaoLog.CriarLog("Falha ao enviar notificação de geração do arquivo: " + HelperException.GetLastException(ex).Message);
            }
        }
    }
}
