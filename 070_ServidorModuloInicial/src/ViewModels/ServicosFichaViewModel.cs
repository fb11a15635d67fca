/*
 * Drives the server's main screen: it starts, stops and restarts the hosted services, relays their
 * events to the on-screen notifications, and runs manual backups and the station identification
 * copy. The constructor wires the commands, resolves the base types from the container and queues
 * the first start, so startup finishes in the background after the constructor returns.
 * IniciarServices first resolves each service once on a task. A continuation on the UI context
 * then subscribes to the client and server event streams, validates enablement, and starts the
 * host engine and the background services. PararServico disposes the subscriptions and stops every
 * service. Command availability depends on the shared flags _inicializando and
 * _serviceHostEngine.Iniciado.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Servidor.Infra.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Inicializacao;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Notificacao.Services;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Servidor.Infra.Model.AvisoNotificacao;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Services;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Events;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Distributed.Wcf.Main.Events;
using Servidor.Infra.Services;

namespace Servidor.Modulo.Inicial.ViewModels
{
    public class ServicosFichaViewModel : NavigationBase
    {
        #region Fields

        private readonly IBackupService _backupService;
        private readonly IFarmaciaPopularIdentificacaoService _farmaciaPopularIdentificacaoService;
        private readonly IUnityContainer _container;
        /// <summary>
        /// Only used by Configuracoes, to load the user module before navigating to it.
        /// </summary>
        private IModuleManager _moduleManager;
        /// <summary>
        /// Resolved from the container in ResolverTipos, so it exists before any start; it carries
        /// the start and stop lifecycle events and the UI message events.
        /// </summary>
        private IEventPublisher _eventPublisherClient;
        /// <summary>
        /// Stays null until the first IniciarServices run fetches it from _instanciaService, so
        /// AssinarEventos can only run after that stage.
        /// </summary>
        private IEventPublisher _eventPublisherServer;
        /// <summary>
        /// Set back to null by PararServico, so the stop and settings commands turn off and the
        /// next start resolves a fresh engine from the container.
        /// </summary>
        private ServiceHostEngine _serviceHostEngine;
        private IServerActorSystem _actorSystem;
        /// <summary>
        /// Holds every subscription made by AssinarEventos; disposing it detaches all event
        /// handlers at once.
        /// </summary>
        private CompositeDisposable _disposable;
        private IInstanciaService _instanciaService;
        /// <summary>
        /// Resolved only for the Academia and Ecommerce lines of business; otherwise it stays null
        /// and the null-conditional Start and Dispose calls skip it.
        /// </summary>
        private NancyHostService _nancyHost;
        private GaltaNorService _galtaNorService;
        private HunitService _hunitService;
        private FNRHService _fnrhService;
        private DePagarService _dePagarService;
        private ConectaService _conectaService;
        private NotaFiscalServicoEletronicaService _notaFiscalServicoEletronicaService;
        /// <summary>
        /// Created on first use by ValidarHabilitacao and then reused by later starts.
        /// </summary>
        private ValidacaoHabilitacaoService _validacaoHabilitacaoService;
        private NotificacaoEcommerceService _notificacaoEcommerce;
        /// <summary>
        /// True from construction until DepoisIniciarServicoEvent arrives, and PodeIniciarServico
        /// refuses a manual start while it is set.
        /// </summary>
        private bool _inicializando;
        private ZenrizoContabilService _zenrizoContabilService;
        private IAtivarPortalContadorService _ativarPortalContadorService;
        private ZenrizoDominioService _zenrizoDominioService;
        private ScanntechEnviarInformacaoService _scanntechEnviarInformacaoService;
        private GalsazaProEnviarVendasService _galsazaProEnviarVendasService;
        private ScanntechReceberInformacaoService _scanntechReceberInformacaoService;
        private EnvioDocumentoFiscalEletronicoService _envioDocumentoFiscalEletronicoService;
        private RotinasAutomatizadasService _rotinasAutomatizadasService;
        private MonitorDocumentoFiscalEletronicoService _monitorDocumentoFiscalEletronicoService;
        private NotificacaoAgendamentoService _notificacaoAgendamentoService;
        private VersaoProcessosService _versaoProcessosService;
        private AutomacaoIMendesService _automacaoIMendesService;
        private LimpezaTributacoesOrfasIMendesService _limpezaTributacoesOrfasIMendesService;
        private ConciliacaoFinanceiraService _conciliacaoFinanceiraService;
        private CompartilhamentoWhatsAppService _compartilhamentoWhatsAppService;
        #endregion

        /// <summary>
        /// Takes the collection Notificacao.Avisos holds at construction, so the view binds to the
        /// same warnings the Notificacao calls add.
        /// </summary>
        public ObservableCollection<AvisoBase> Avisos { get; set; } = Notificacao.Avisos;
        /// <summary>
        /// Refilled as a whole whenever the server publishes TokenAtualizadoAppEvent.
        /// </summary>
        public ObservableCollection<string> Usuarios { get; set; } = new ObservableCollection<string>();

        #region Constructors

        /// <summary>
        /// The order matters: the commands must exist before IniciarServices, because its
        /// continuation raises their CanExecuteChanged, and ResolverTipos must run first, because
        /// the start uses _instanciaService.
        /// </summary>
        public ServicosFichaViewModel(IUnityContainer container, IBackupService backupService, IFarmaciaPopularIdentificacaoService farmaciaPopularIdentificacaoService)
            : base("")
        {
            Notificacao.MostrarAviso("Inicializando...");

            // Progress messages can come from worker threads, so each one is marshalled to the
            // main thread before it reaches the notifications.
            ProgressoInicializacao.Reportar = mensagem => ThreadPrincipal.Executar(() =>
            {
                Notificacao.MostrarInformacao(mensagem);
            });

            _backupService = backupService;
            _farmaciaPopularIdentificacaoService = farmaciaPopularIdentificacaoService;
            _container = container;
            _inicializando = true;

            RegistrarComandos();

            ResolverTipos();

            IniciarServices();

            // IniciarServices only queues the start, so this runs while the services are still
            // coming up.
            MostrarProgressBar = Visibility.Collapsed;

            VerificarVariavelAmbienteSincronizador();
        }

        /// <summary>
        /// Writes the machine-level variable with the value "100" only when it is missing or empty,
        /// so an existing value is kept. Writing at machine scope can throw without enough rights;
        /// the catch lets the constructor finish anyway.
        /// </summary>
        private void VerificarVariavelAmbienteSincronizador()
        {
            try
            {
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SINCRONIZADOR_NUMERO_REGISTROS", EnvironmentVariableTarget.Machine)))
                {
                    Environment.SetEnvironmentVariable("SINCRONIZADOR_NUMERO_REGISTROS", "100", EnvironmentVariableTarget.Machine);
                }
            }
            catch (Exception) { }
        }



        /// <summary>
        /// Appends only when LogInicializacao.txt already exists in the application folder, so
        /// creating that file by hand turns the startup trace on. Without the file, every call
        /// returns at once.
        /// </summary>
        public void GravarLog(string informacao)
        {
            string nomeArquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogInicializacao.txt");

            if (!File.Exists(nomeArquivo))
            {
                return;
            }
            using (var strWriter = new StreamWriter(nomeArquivo, true))
            {
                strWriter.WriteLine(informacao);
                strWriter.Close();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The notification service result is thrown away; the call only makes the container
        /// produce it.
        /// </summary>
        private void ResolverTipos()
        {
            _container.Resolve<INotificacaoService>();
            _moduleManager = _container.Resolve<IModuleManager>();
            _eventPublisherClient = _container.Resolve<IEventPublisher>();
            _instanciaService = _container.Resolve<IInstanciaService>();
        }

        #endregion

        #region Binding Properties

        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }

        #endregion

        #region Events

        /// <summary>
        /// Disposes the previous subscriptions first, so running this on every start does not stack
        /// duplicate handlers. Requires both publishers to be set. Each call also adds another
        /// window Closing handler.
        /// </summary>
        private void AssinarEventos()
        {
            _disposable?.Dispose();

            var self = this;

            var disposable = new CompositeDisposable();

            disposable.Add(_eventPublisherClient.GetEvent<AntesIniciarServicoEvent>()
                .Subscribe(@event =>
                {
                    Notificacao.MostrarAviso("Iniciando serviços...");
                }));

            // A DispatcherSynchronizationContext created here binds to the dispatcher of the
            // thread running AssinarEventos, which is the UI context of IniciarServices'
            // continuation.
            disposable.Add(_eventPublisherClient.GetEvent<DepoisIniciarServicoEvent>()
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(@event =>
                {
                    Notificacao.MostrarAviso("Serviços iniciados.");

                    // These are published only after the client reports the services as started,
                    // so consumers on the server see a running host.
                    _eventPublisherServer.Publish(new ServicoNFeConsultaAppEvent());
                    _eventPublisherServer.Publish(new ServicoIniciadoEvent());

                    // The automatic backup runs on its own task so the dispatcher handling this
                    // event is not blocked.
                    if (_backupService.Iniciado) //verifica se o babackup esta habilitkado no sistema para depois chamar o método
                        Task.Factory.StartNew(() => _backupService.GerarBackupAutomatico());

                    _inicializando = false;
                }));

            disposable.Add(_eventPublisherClient.GetEvent<AntesPararServicoEvent>()
                .Subscribe(@event =>
                {
                    Notificacao.MostrarAviso("Parando serviços...");
                }));

            disposable.Add(_eventPublisherClient.GetEvent<DepoisPararServicoEvent>()
                .Subscribe(@event =>
                {
                    Notificacao.MostrarAviso("Serviços parados.");
                }));

            // Clears the list and then adds the names on the UI, so the list shows the latest
            // token's users and never a mix with the earlier ones.
            disposable.Add(_eventPublisherServer.GetEvent<TokenAtualizadoAppEvent>()
                .Subscribe(@event =>
                {
                    Usuarios.ClearOnUi();
                    Usuarios.AddOnUi(@event.NomesUsuario);
                }));

            disposable.Add(_eventPublisherServer.GetEvent<ServicoNFeConsultaSucessoAppEvent>()
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(@event =>
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        Notificacao.MostrarNotificacao(@event.Informacao);
                    });                   
                }));

            disposable.Add(_eventPublisherServer.GetEvent<ServicoNFeConsultaErroAppEvent>()
              .ObserveOn(new DispatcherSynchronizationContext())
              .Subscribe(@event =>
              {
                  ThreadPrincipal.Executar(() =>
                  {
                      Notificacao.MostrarErro(@event.Informacao);
                  });
              }));

            // The optional dialog is shown before the restart, because ReiniciarServico ends this
            // process.
            disposable.Add(_eventPublisherServer.GetEvent<ReiniciarServicoEvent>()
                .Subscribe(@event =>
                {
                    if (@event.MostrarMensagem)
                    {
                        DialogoFactory.MostrarDialogoConfirma("O servidor será reiniciado para assumir as configurações.",false, HorizontalAlignment.Center);
                    }

                    ReiniciarServico();
                }));

            disposable.Add(_eventPublisherServer.GetEvent<MostrarAvisoServerEvent>()
                .Subscribe(@event =>
                {
                    ThreadPrincipal.Executar(() => Notificacao.MostrarInformacao(@event.Mensagem));
                }));

            disposable.Add(_eventPublisherServer.GetEvent<MostrarMensagemEvent>()
                .Subscribe(@event =>
                {
                    ThreadPrincipal.Executar(() => Notificacao.MostrarInformacao(@event.Mensagem));
                }));

            disposable.Add(_eventPublisherClient.GetEvent<MostrarMensagemEvent>()
                .Subscribe(@event =>
                {
                    ThreadPrincipal.Executar(() => Notificacao.MostrarInformacao(@event.Mensagem));
                }));

            disposable.Add(_eventPublisherClient.GetEvent<MostrarErroEvent>()
                .Subscribe(@event =>
                {
                    ThreadPrincipal.Executar(() => Notificacao.MostrarErro(@event.Erro));
                }));

            // Stops everything and then refreshes both commands, so the start command turns on
            // again once _serviceHostEngine has become null.
            disposable.Add(_eventPublisherServer.GetEvent<MostrarErroEPararServicoEvent>()
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(@event =>
                {
                    ThreadPrincipal.Executar(() => Notificacao.MostrarErro(@event.Erro));
                    PararServico();
                    ThreadPrincipal.Executar(() =>
                    {
                        IniciarServicoCommand.RaiseCanExecuteChanged();
                        PararServicoCommand.RaiseCanExecuteChanged();
                    });
                }));

            disposable.Add(_eventPublisherServer.GetEvent<MostrarErroServerEvent>()
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(@event =>
                {
                    ThreadPrincipal.Executar(() => Notificacao.MostrarErro(@event.Erro));
                }));

            disposable.Add(_eventPublisherServer.GetEvent<MostrarMensagemServerEvent>()
                .Subscribe(@event =>
                {
                    ThreadPrincipal.Executar(() => Notificacao.MostrarAviso(@event.Mensagem));
                }));

            self._disposable = disposable;

            // Closing the main window stops the services through MainWindowOnClosing.
            Application.Current.MainWindow.Closing += MainWindowOnClosing;
        }

        private void MainWindowOnClosing(object sender, CancelEventArgs cancelEventArgs)
        {
            PararServico();
        }

        /// <summary>
        /// Removes only the Closing handler; the event subscriptions were already disposed by
        /// PararServico, which PararServicoAsync calls first. Failures are logged and rethrown.
        /// </summary>
        private void DesassinarEventos()
        {
            GravarLog("Chegou no desassinar eventos");
            try
            {
                Application.Current.MainWindow.Closing -= MainWindowOnClosing;
            }
            catch (Exception ex)
            {
                GravarLog($"Desassinando eventos {ex}");
                throw;
            }
        }


        #endregion

        #region Commands

        /// <summary>
        /// Stop and settings are enabled only while a started host engine exists. Backup is enabled
        /// while the backup service reports Iniciado, and the identification command while
        /// DadosHabilitacao.TemFarmacia is true.
        /// </summary>
        private void RegistrarComandos()
        {
            IniciarServicoCommand = new AsyncCommand(IniciarServicoAsync, PodeIniciarServico, false, true);
            PararServicoCommand = new AsyncCommand(PararServicoAsync, () => _serviceHostEngine != null && _serviceHostEngine.Iniciado, false, true);
            ReiniciarServicoCommand = new DelegateCommand(ReiniciarServico);
            ConfiguracoesCommand = new AsyncCommand(Configuracoes, () => _serviceHostEngine != null && _serviceHostEngine.Iniciado, false, true);
            BackupCommand = new AsyncCommand(Backup, () => _backupService.Iniciado);
            GerarIdenticacaoFarmaciaPopularCommand = new AsyncCommand(GerarIdenticacaoFarmaciaPopular, PodeGerarIdenticacaoFarmaciaPopular);
        }

        #region Iniciar

        /// <summary>
        /// During the first start _inicializando is true, so this is false. After a stop with
        /// startup finished, the engine is null, so this is true.
        /// </summary>
        private bool PodeIniciarServico()
        {
            return !_inicializando && (_serviceHostEngine == null || !_serviceHostEngine.Iniciado);
        }

        /// <summary>
        /// Runs IniciarServices on the current UI context. Because IniciarServices only queues its
        /// work, the await ends once the work is queued. Failures inside the queued start are
        /// reported by IniciarServices' own catch, not by this one.
        /// </summary>
        private async Task IniciarServicoAsync()
        {
            Notificacao.Limpar();

            try
            {
                IniciarServicoCommand.RaiseCanExecuteChanged();

                await Task.Factory.StartNew(IniciarServices, CancellationToken.None,
                    TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                // Shows the inner message first and the outer one after it, so both appear when
                // the failure was wrapped.
                if (ex.InnerException != null)
                {
                    Notificacao.MostrarErro(ex.InnerException.Message);
                }

                Notificacao.MostrarErro(ex.Message);
            }
        }

        /// <summary>
        /// Must be called where a SynchronizationContext is current, or
        /// FromCurrentSynchronizationContext throws. StartNew without a scheduler uses
        /// TaskScheduler.Current, so the first stage runs on the pool when called from the
        /// constructor but on the UI context from IniciarServicoAsync. Each field is resolved only
        /// while it is null, so repeated starts reuse the earlier instances. The engine is the
        /// exception, because a stop nulls it.
        /// </summary>
        private void IniciarServices()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    GravarLog($"Chegou no iniciar services {DateTime.Now}");
                    if (_eventPublisherServer == null)
                    {
                        _eventPublisherServer = _instanciaService.RetornarInstancia<IEventPublisher>();
                    }
                    GravarLog($"Retornou instância IEventPublisher {DateTime.Now}");

                    if (_serviceHostEngine == null)
                    {
                        _serviceHostEngine = _container.Resolve<ServiceHostEngine>();
                    }
                    GravarLog($"Resolveu ServiceHostEngine {DateTime.Now}");

                    if (_actorSystem == null)
                    {
                        _actorSystem = _container.Resolve<IServerActorSystem>();
                    }
                    GravarLog($"Resolveu IServerActorSystem {DateTime.Now}");

                    // Fetched on every run because it decides whether the web host is created.
                    var sistema = _instanciaService.RetornarInstancia<Sistema>();

                    if (_nancyHost == null)
                    {
                        // Example: RamoAtividade equal to Academia resolves the host. Any other
                        // value leaves _nancyHost null, and a later start still resolves it if the
                        // value has changed by then.
                        if (sistema.RamoAtividade == RamoDeAtividade.Academia
                            || sistema.RamoAtividade == RamoDeAtividade.Ecommerce)
                        {
                            _nancyHost = _container.Resolve<NancyHostService>();
                        }                        
                    }
                    GravarLog($"Depois Nancy {DateTime.Now}");

                    if (_galtaNorService == null)
                    {
                        _galtaNorService = _container.Resolve<GaltaNorService>();
                    }

                    if (_notificacaoEcommerce == null)
                    {
                        _notificacaoEcommerce = _container.Resolve<NotificacaoEcommerceService>();
                    }

                    if (_conectaService == null)
                    {
                        _conectaService = _container.Resolve<ConectaService>();
                    }

                    if (_zenrizoContabilService == null)
                    {
                        _zenrizoContabilService = _container.Resolve<ZenrizoContabilService>();
                    }

                    if (_ativarPortalContadorService == null)
                    {
                        _ativarPortalContadorService = _container.Resolve<AtivarPortalContadorService>();
                    }

                    if (_zenrizoDominioService == null)
                    {
                        _zenrizoDominioService = _container.Resolve<ZenrizoDominioService>();
                    }

                    if (_envioDocumentoFiscalEletronicoService == null)
                    {
                        _envioDocumentoFiscalEletronicoService = _container.Resolve<EnvioDocumentoFiscalEletronicoService>();
                    }

                    if (_rotinasAutomatizadasService == null)
                    {
                        _rotinasAutomatizadasService = _container.Resolve<RotinasAutomatizadasService>();
                    }

                    if (_scanntechEnviarInformacaoService == null)
                    {
                        _scanntechEnviarInformacaoService = _container.Resolve<ScanntechEnviarInformacaoService>();
                    }

                    if (_galsazaProEnviarVendasService == null)
                    {
                        _galsazaProEnviarVendasService = _container.Resolve<GalsazaProEnviarVendasService>();
                    }

                    if (_scanntechReceberInformacaoService == null)
                    {
                        _scanntechReceberInformacaoService = _container.Resolve<ScanntechReceberInformacaoService>();
                    }

                    // Some services come from _instanciaService rather than the container, like
                    // the server publisher.
                    if (_monitorDocumentoFiscalEletronicoService == null)
                    {
                        _monitorDocumentoFiscalEletronicoService = _instanciaService.RetornarInstancia<MonitorDocumentoFiscalEletronicoService>();
                    }

                    if (_notificacaoAgendamentoService == null)
                    {
                        _notificacaoAgendamentoService = _container.Resolve<NotificacaoAgendamentoService>();
                    }

                    if (_versaoProcessosService == null)
                    {
                        _versaoProcessosService = _container.Resolve<VersaoProcessosService>();
                    }

                    if (_hunitService == null)
                    {
                        _hunitService = _container.Resolve<HunitService>();
                    }

                    if (_fnrhService == null)
                    {
                        _fnrhService = _container.Resolve<FNRHService>();
                    }

                    if (_automacaoIMendesService == null)
                    {
                        _automacaoIMendesService = _instanciaService.RetornarInstancia<AutomacaoIMendesService>();
                    }

                    if (_limpezaTributacoesOrfasIMendesService == null)
                    {
                        _limpezaTributacoesOrfasIMendesService = _instanciaService.RetornarInstancia<LimpezaTributacoesOrfasIMendesService>();
                    }

                    if (_conciliacaoFinanceiraService == null)
                    {
                        _conciliacaoFinanceiraService = _instanciaService.RetornarInstancia<ConciliacaoFinanceiraService>();
                    }

                    if (_dePagarService == null)
                    {
                        _dePagarService = _container.Resolve<DePagarService>();
                    }

                    if (_compartilhamentoWhatsAppService == null)
                    {
                        _compartilhamentoWhatsAppService = _instanciaService.RetornarInstancia<CompartilhamentoWhatsAppService>();
                    }

                }
                catch (Exception ex)
                {
                    // When the exception returned by GetLastException reports that the requested
                    // address is invalid in this context, the saved server configuration is
                    // deleted, so the next launch asks for the IP address again.
                    var inner = ex.GetLastException();
                    if (inner != null && inner.Message.Contains("O endereço solicitado não é válido no contexto"))
                    {
                        var configFile = new XmlConfiguracaoServerFile();

                        if (configFile.Existe)
                        {
                            configFile.Delete();
                        }

                        ThreadPrincipal.Executar(() =>
                            Notificacao.MostrarErro("Não foi possível conectar no endereço IP indicado. Abra novamente o servidor para indicar o endereço IP correto!"));
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() => Notificacao.MostrarErro(ex.InnerException?.Message ?? ex.Message));
                    }

                    // Rethrowing faults the task, so the continuation sees IsFaulted and skips
                    // subscribing and starting.
                    throw;
                }


            }).ContinueWith(async serviceHostEngine =>
            {
                // Runs on the UI context captured when IniciarServices was called, so
                // AssinarEventos and the dispatcher contexts it creates belong to that thread.
                if (!serviceHostEngine.IsFaulted)
                {
                    // Subscribing before the engine starts makes sure the start events raised by
                    // the engine are caught.
                    AssinarEventos();

                    // If validation fails, only its error is shown and nothing starts. Otherwise
                    // the engine starts first, and then the actors and background services start
                    // on a separate thread so the UI is not held while each Start runs.
                    await ValidarHabilitacao()
                        .ContinueWith(task =>
                        {
                            if (task.IsFaulted)
                            {
                                Notificacao.MostrarErro((task.Exception).GetLastException().Message);
                            }
                            else
                            {
                                _serviceHostEngine.Start();

                                new Thread(() =>
                                {
                                    _actorSystem.CriarAtores();
                                    _nancyHost?.Start();
                                    _galtaNorService?.Start();
                                    _notificacaoEcommerce?.Start();
                                    _conectaService?.Start();
                                    _hunitService?.Start();
                                    _fnrhService?.Start();
                                    _dePagarService?.Start();
                                    _zenrizoContabilService?.Start();
                                    _zenrizoDominioService?.Start();
                                    _envioDocumentoFiscalEletronicoService?.Start();
                                    _rotinasAutomatizadasService.Start();
                                    _scanntechEnviarInformacaoService?.Start();
                                    _scanntechReceberInformacaoService?.Start();
                                    _galsazaProEnviarVendasService?.Start();
                                    _monitorDocumentoFiscalEletronicoService?.Start();
                                    _notificacaoAgendamentoService?.Start();
                                    _versaoProcessosService?.IniciarVerificacaoVersaoProcessos();
                                    _automacaoIMendesService?.Start();
                                    _limpezaTributacoesOrfasIMendesService?.Start();
                                    _conciliacaoFinanceiraService?.Start();
                                    _compartilhamentoWhatsAppService?.Start();
                                }).Start();

                                // The engine is now started, so the stop and settings commands
                                // re-evaluate to enabled and the start command to disabled.
                                ThreadPrincipal.Executar(() =>
                                {
                                    IniciarServicoCommand.RaiseCanExecuteChanged();
                                    PararServicoCommand.RaiseCanExecuteChanged();
                                });
                            }
                        });
                    // The steps below run after the validation continuation completes, including
                    // when validation failed and only an error was shown. If the continuation
                    // itself throws, the await throws and they are skipped. Portal activation
                    // errors are ignored.
                    try
                    {
                        await AtivarPortalContador();
                    }
                    catch { }

                    await ObterParametrosNotaFiscalServicoEletronica();

                    ObterParametrosNotaFiscalServicoNacionalEletronica();
                }
            }, CancellationToken.None, TaskContinuationOptions.None,
            TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Builds the validation service on first use and keeps it for later starts.
        /// </summary>
        private async Task ValidarHabilitacao()
        {
            if (_validacaoHabilitacaoService == null)
            {
                _validacaoHabilitacaoService = new ValidacaoHabilitacaoService(_instanciaService);
            }

            await _validacaoHabilitacaoService.ValidarHabilitacaoAsync();
        }

        /// <summary>
        /// Normally the field was already resolved in IniciarServices. The constructor call is used
        /// only when that did not happen, and it receives the accounting service field as it
        /// stands.
        /// </summary>
        private async Task AtivarPortalContador()
        {
            if (_ativarPortalContadorService == null)
            {
                _ativarPortalContadorService = new AtivarPortalContadorService(_instanciaService, _zenrizoContabilService);
            }

            await _ativarPortalContadorService.AtivarPortalContadorAsync();
        }

        /// <summary>
        /// Shares _notaFiscalServicoEletronicaService with the next method; whichever runs first
        /// creates it. The parameter fetch is given null.
        /// </summary>
        private async Task ObterParametrosNotaFiscalServicoEletronica()
        {
            if (_notaFiscalServicoEletronicaService == null)
            {
                _notaFiscalServicoEletronicaService = new NotaFiscalServicoEletronicaService(_instanciaService);
            }

            await _notaFiscalServicoEletronicaService.ObterParametrosNotaFiscalServicoEletronicaAsync(null);
        }

        private void ObterParametrosNotaFiscalServicoNacionalEletronica()
        {
            if (_notaFiscalServicoEletronicaService == null)
            {
                _notaFiscalServicoEletronicaService = new NotaFiscalServicoEletronicaService(_instanciaService);
            }

            _notaFiscalServicoEletronicaService.AtualizarMunicipiosAmbienteNacional(null);
        }
        #endregion

        #region Parar

        /// <summary>
        /// Everything runs on the UI context: stop, remove the Closing handler, then refresh the
        /// commands. Because PararServico nulled the engine, stop turns off, and start turns on
        /// once startup has finished.
        /// </summary>
        private async Task PararServicoAsync()
        {
            try
            {
                await Task.Factory.StartNew(() =>
                {
                    PararServico();
                    DesassinarEventos();

                    IniciarServicoCommand.RaiseCanExecuteChanged();
                    PararServicoCommand.RaiseCanExecuteChanged();
                }, CancellationToken.None,
                    TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                Notificacao.MostrarErro(ex.Message);
            }
        }

        #endregion

        #region Reiniciar

        /// <summary>
        /// Starts a new copy of the current executable with no arguments and then kills this
        /// process. Kill ends it at once, so no Closing handler or PararServico runs here.
        /// </summary>
        private void ReiniciarServico()
        {
            var process = Process.GetCurrentProcess();
            Process.Start(process.MainModule.FileName, "");
            process.Kill();
        }

        #endregion

        /// <summary>
        /// The subscriptions are disposed first, so events raised while the services shut down no
        /// longer reach the handlers. The engine is disposed and nulled, which the command
        /// predicates and the next start depend on. Errors are logged and rethrown to the caller.
        /// </summary>
        private void PararServico()
        {
            GravarLog("Chegou no parar serviços");
            try
            {
                _disposable?.Dispose();
                _disposable = null;
                _notificacaoEcommerce?.Stop();
                _hunitService?.Stop();
                _fnrhService?.Stop();
                _dePagarService?.Stop();
                _galtaNorService?.Stop();
                _conectaService?.Stop();
                _serviceHostEngine?.Dispose();
                _serviceHostEngine = null;
                _actorSystem?.Finalizar();
                _nancyHost?.Dispose();
                _validacaoHabilitacaoService?.Dispose();
                _zenrizoContabilService?.Stop();
                _zenrizoDominioService?.Stop();
                _envioDocumentoFiscalEletronicoService?.Stop();
                _rotinasAutomatizadasService.Stop();
                _scanntechEnviarInformacaoService?.Stop();
                _scanntechReceberInformacaoService?.Stop();
                _galsazaProEnviarVendasService?.Stop();
                _monitorDocumentoFiscalEletronicoService?.Stop();
                _notificacaoAgendamentoService?.Stop();
                _automacaoIMendesService?.Stop();
                _limpezaTributacoesOrfasIMendesService?.Stop();
                _conciliacaoFinanceiraService?.Stop();
                _compartilhamentoWhatsAppService?.Stop();
            }
            catch (Exception ex)
            {
                GravarLog($"Parando serviços {ex}");
                throw;
            }
        }

        #region Backup

        /// <summary>
        /// The progress bar is shown before the work and hidden inside the task, before the result
        /// dialog, so a slow dialog does not keep it visible.
        /// </summary>
        private async Task Backup()
        {
            Notificacao.MostrarInformacao("Gerando backup. Aguarde...");
            MostrarProgressBar = Visibility.Visible;

            await Task.Factory.StartNew(() =>
            {
                var erros = _backupService.GerarBackup();
                var mensagemErro = BackupSistema.ObterMensagemErro(erros);
                var mensagemSucesso = BackupSistema.ObterMensagem(erros, "Backup gerado em\n");
                // Example: with an error text "E" and a success text "Backup gerado em\n...", msg
                // becomes "E" plus a newline plus the success text. With an empty error text, msg
                // is the success text alone.
                var prefixo = !string.IsNullOrEmpty(mensagemErro) ? mensagemErro + Environment.NewLine : mensagemErro;
                var msg = $"{prefixo}{mensagemSucesso}";

                MostrarProgressBar = Visibility.Collapsed;

                DialogoFactory.MostrarDialogoConfirma(msg, false, HorizontalAlignment.Center);
            }).ContinueWith(task =>
            {
                // A fault in the backup task, including one from GerarBackup, is shown through
                // ShowLastException; only success shows the final notice.
                if (task.IsFaulted)
                {
                    MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(task.Exception);
                }
                else
                {
                    ThreadPrincipal.Executar(() =>
                    Notificacao.MostrarInformacao("Backup gerado!"));
                }
            });
        }

        #endregion
        #region Gerar Identicação Computador Farmácia Popular
        /// <summary>
        /// Evaluated by the command to decide whether identification can be generated for this
        /// installation.
        /// </summary>
        private bool PodeGerarIdenticacaoFarmaciaPopular()
        {
            return DadosHabilitacao.TemFarmacia;
        }

        /// <summary>
        /// The identification is read off the UI thread. Clipboard access must happen on the UI
        /// thread, which is why it is marshalled. Passing true to SetDataObject keeps the data on
        /// the clipboard after the application exits.
        /// </summary>
        private async Task GerarIdenticacaoFarmaciaPopular()
        {
            try
            {
                await Task.Factory.StartNew(() =>
                {
                    var identificacao = _farmaciaPopularIdentificacaoService.ObterIdentificacaoEstacao();

                    ThreadPrincipal.Executar(() =>
                    {
                        Clipboard.SetDataObject(identificacao, true);
                        DialogoFactory.MostrarDialogoConfirma("Identificação do Computador copiada para área de transferência!", false, HorizontalAlignment.Center);
                    });
                });
            }
            catch (Exception ex)
            {
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(ex);
            }
        }
        #endregion
        #region Configurações

        /// <summary>
        /// Stops only part of the background services, logging before each stop. The engine, actors
        /// and the other services keep running. Nothing here restarts the stopped ones. The user
        /// module is then loaded and shown on the UI context.
        /// </summary>
        private async Task Configuracoes()
        {
            GravarLog("Chegou no _galtaNorService");
            _galtaNorService?.Stop();
            GravarLog("Chegou no _hunitService");
            _hunitService?.Stop();
            GravarLog("Chegou no _fnrhService");
            _fnrhService?.Stop();
            GravarLog("Chegou no _dePagarService");
            _dePagarService?.Stop();
            GravarLog("Chegou no _conectaService");
            _conectaService?.Stop();
            GravarLog("Chegou no _zenrizoContabilService");
            _zenrizoContabilService?.Stop();
            GravarLog("Chegou no _zenrizoDominioService");
            _zenrizoDominioService?.Stop();
            GravarLog("Chegou no _envioDocumentoFiscalEletronicoService");
            _envioDocumentoFiscalEletronicoService?.Stop();
            GravarLog("Chegou no _scanntechEnviarInformacaoService");
            _scanntechEnviarInformacaoService?.Stop();
            GravarLog("Chegou no _scanntechReceberInformacaoService");
            _scanntechReceberInformacaoService?.Stop();
            GravarLog("Chegou no _galsazaProEnviarVendasService");
            _galsazaProEnviarVendasService?.Stop();

            await Task.Factory.StartNew(() =>
            {
                _moduleManager.LoadModule("UsuarioModulo");
                Navegar("UsuariosFichaView");
            }, CancellationToken.None,
                TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion

        #endregion

        #region Commands Translator Support

        /// <summary>
        /// Assigned once in RegistrarComandos. The start and stop commands are refreshed explicitly
        /// after each start or stop, because their conditions depend on fields changed off the
        /// command path.
        /// </summary>
        public AsyncCommand IniciarServicoCommand { get; set; }

        public AsyncCommand PararServicoCommand { get; set; }

        public DelegateCommand ReiniciarServicoCommand { get; set; }

        public AsyncCommand ConfiguracoesCommand { get; set; }

        public AsyncCommand BackupCommand { get; set; }

        public AsyncCommand GerarIdenticacaoFarmaciaPopularCommand { get; set; }
        #endregion
    }
}
