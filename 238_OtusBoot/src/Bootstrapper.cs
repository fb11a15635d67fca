/*
 * Starts the desktop application on Prism's Unity bootstrapper. It fills the Unity container with
 * navigation views, services, repositories and generic filter types, creates and shows the shell,
 * loads modules found in a folder, and then finishes database mapping in the background. Prism's
 * base Run drives the sequence: it calls ConfigureContainer before CreateShell, InitializeShell
 * and InitializeModules, so every registration below exists before the shell or any module
 * resolves anything. The logger factory and MongoMap conventions are set before the container is
 * filled. The singleton event publisher is shared by the loader service and by the continuation in
 * Run, and the filled container is passed to DadosSistema. Once base.Run returns, a loader is
 * shown while MongoMap.InitProducaoClient runs on a pool thread, and a MongoDbConfiguradoEvent is
 * published when it succeeds.
 */
#region Usings

using System;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Event;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Service;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Wrapper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using MelriRa.Infrastructure.Crosscutting.Service.IdentificacaoChamada;
using MelriRa.Infrastructure.Crosscutting.Wrapper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Mappings;
using MelriRa.Infrastructure.Data.Main.Repositories;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.Views;
using Otus.Service;
using Otus.Shell.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

#endregion Usings

namespace Otus.Boot
{
    /// <summary>
    /// Its overrides are not meant to be called directly. The base Run calls them in the order it
    /// fixes, so each hook can rely on the work of the hooks that run before it.
    /// </summary>
    public class Bootstrapper : UnityBootstrapper
    {
        /// <summary>
        /// Builds the shell through the container, so ShellView's constructor dependencies come
        /// from the registrations that ConfigureContainer made earlier in the same Run.
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            return Container.Resolve<ShellView>();
        }

        /// <summary>
        /// Prism calls this after CreateShell. It assumes a window has already become
        /// Application.Current.MainWindow by then; if none has, MainWindow is null and this line
        /// throws a NullReferenceException.
        /// </summary>
        protected override void InitializeShell()
        {
            Application.Current.MainWindow.Show();
        }

        /// <summary>
        /// Prism's DirectoryModuleCatalog scans the assemblies in this folder for module types. The
        /// path is relative, so it is resolved against the process's current directory, which is
        /// not necessarily the executable's folder. Starting the process from another working
        /// directory points the catalog at a different folder.
        /// </summary>
        protected override IModuleCatalog CreateModuleCatalog()
        {
            return new DirectoryModuleCatalog { ModulePath = @".\Modulos" };
        }

        protected override void ConfigureContainer()
        {
            // Both calls run before base.ConfigureContainer and before any registration. Running
            // MongoMap.Convention synchronously here also guarantees that it completes before
            // MongoMap.InitProducaoClient, which Run starts later on a pool thread.
            ConfigureFactories();
            MongoMap.Convention();
            
            // Adds Prism's default registrations. In Unity a later registration with the same type
            // and name replaces an earlier one, so any line below that uses the same key as a
            // Prism default takes precedence.
            base.ConfigureContainer();

            // RegisterTypeForNavigation registers each view as object under its class name, for
            // example "DialogoNotificacaoView". That string is the key a region navigation request
            // must use to have the container construct the view.
            Container.RegisterTypeForNavigation<DialogoNotificacaoView>();
            Container.RegisterTypeForNavigation<InclusaoChequeFichaView>();
            Container.RegisterTypeForNavigation<InclusaoCartaoFichaView>();
            Container.RegisterTypeForNavigation<InclusaoCarteiraDigitalFichaView>();
            Container.RegisterTypeForNavigation<InclusaoCarteiraDigitalShipayFichaView>();
            Container.RegisterTypeForNavigation<BoletoPagamentoFichaView>();

            // Registrations with no lifetime manager are transient, so each Resolve builds a new
            // instance. Those given ContainerControlledLifetimeManager are built on first
            // resolution, and that one instance is returned for as long as the container lives.
            Container.RegisterType<ITefService, TefService>();
            Container.RegisterType<IShipayService, ShipayService>();
            Container.RegisterType<INotificacao, Notificacao>();
            // Kept as a singleton because two places need the same object: ConfigureLoader hands
            // it to LoaderProcessoService, and the continuation in Run resolves it again to
            // publish MongoDbConfiguradoEvent. A transient registration would give each of them
            // its own instance.
            Container.RegisterType<IEventPublisher, EventPublisher>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IExecutarProcessoService, ExecutarProcessoService>();
            Container.RegisterType<ICestService, CestService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegionManagerService, RegionManagerService>();
            // All three navigation interfaces map to TrabalhoNavegacaoService, but only by name:
            // the pre-authentication one under "pTrabalhoNavegacaoService" and the other two under
            // "TrabalhoNavegacaoService". Callers must resolve with those names, because an
            // unnamed Resolve of these interfaces finds no mapping. With no lifetime manager, each
            // resolution creates its own TrabalhoNavegacaoService, so the three interfaces never
            // share an instance.
            Container.RegisterType<INavegacaoPreAutenticacaoService, TrabalhoNavegacaoService>("p" + typeof(TrabalhoNavegacaoService).Name);
            Container.RegisterType<INavegacaoBloqueioService, TrabalhoNavegacaoService>(typeof(TrabalhoNavegacaoService).Name);
            Container.RegisterType<INavegacaoAlterarSenhaService, TrabalhoNavegacaoService>(typeof(TrabalhoNavegacaoService).Name);
            Container.RegisterType<IConfiguracaoClientService, ConfiguracaoClientService>();
            Container.RegisterType<IBalancaService, BalancaService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMobileService, MobileService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ILeitorSerialService, LeitorSerialService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImpressoraNaoFiscalService, ImpressoraNaoFiscalService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImpressaoGraficoService, ImpressaoGraficoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImpressaoImagemItensMovimentacaoService, ImpressaoImagemItensMovimentacaoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImpressaoImagemAnexaDavOsService, ImpressaoImagemAnexaDavOsService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImpressoraChequeService, ImpressoraChequeService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IWService, WService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IGeradorImpressoTurnoService, GeradorImpressoTurnoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IIdentificadorDeChamadaService, IdentificadorDeChamadaService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IInutilizacaoClientService, InutilizacaoClientService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMercadoLivreApiService, MercadoLivreApiService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IShopeeApiService, ShopeeApiService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IParametrizaSoftClientService, ParametrizaSoftClientService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IIMendesClientService, IMendesClientService>(new ContainerControlledLifetimeManager());

            // Open generic mappings are closed at resolve time with the requested type arguments;
            // for example, IEntityAtivos<X, Y> builds EntityAtivos<X, Y>. The unnamed mapping is
            // the default. The named ones are alternative implementations, and their exact string
            // must be passed to Resolve to get them.
            Container.RegisterType(typeof(IEntityAtivos<,>), typeof(EntityAtivos<,>));
            Container.RegisterType(typeof(IEntityAtivos<,>), typeof(EntityAtivosTextoNumerico<,>), "EntityAtivosTextoNumerico");
            Container.RegisterType(typeof(IEntityAtivos<,>), typeof(EntityAtivosTextoReferencia<,>), "EntityAtivosTextoReferencia");
            Container.RegisterType(typeof(IEntityInativos<,>), typeof(EntityInativos<,>));
            Container.RegisterType(typeof(IEntityInativos<,>), typeof(EntityInativosTextoReferencia<,>), "EntityInativosTextoReferencia");
            Container.RegisterType(typeof(IEntityInativos<,>), typeof(EntityInativosTextoNumerico<,>), "EntityInativosTextoNumerico");
            Container.RegisterType(typeof(IValueObjectTodos<>), typeof(ValueObjectTodos<>));

            // Same open generic pattern, with one implementation per interface. The movimentacao
            // variant takes three type arguments, so it is registered with <,,> and must be
            // resolved with three.
            Container.RegisterType(typeof(IEntityFiltroAvancadoPagarReceber<,>), typeof(EntityFiltroAvancadoPagarReceber<,>));
            Container.RegisterType(typeof(IEntityFiltroAvancadoGestaoContrato<,>), typeof(EntityFiltroAvancadoGestaoContrato<,>));
            Container.RegisterType(typeof(IEntityFiltroAvancadoMovimentacaoCtrc<,>), typeof(EntityFiltroAvancadoMovimentacaoCtrc<,>));
            Container.RegisterType(typeof(IEntityFiltroAvancadoManifestacaoDestinatario<,>), typeof(EntityFiltroAvancadoManifestacaoDestinatario<,>));
            Container.RegisterType(typeof(IEntityFiltroAvancadoManifestacaoDestinatarioCte<,>), typeof(EntityFiltroAvancadoManifestacaoDestinatarioCte<,>));
            Container.RegisterType(typeof(IEntityFiltroAvancadoOrdemProducao<,>), typeof(EntityFiltroAvancadoOrdemProducao<,>));
            Container.RegisterType(typeof(IEntityFiltroAvancadoOrdemDesmontagem<,>), typeof(EntityFiltroAvancadoOrdemDesmontagem<,>));
            Container.RegisterType(typeof(IEntityFiltroAvancadoMovimentacao<,,>), typeof(EntityFiltroAvancadoMovimentacao<,,>));
            Container.RegisterType(typeof(IEntityFiltroAvancadoConhecimentoTransporteEletronico<,>), typeof(EntityFiltroAvancadoConhecimentoTransporteEletronico<,>));

            Container.RegisterType(typeof(IEntityFiltroMovimentacao<,,>), typeof(EntityFiltroMovimentacao<,,>));
            Container.RegisterType(typeof(IEntityFiltroConhecimentoTransporteEletronico<,>), typeof(EntityFiltroConhecimentoTransporteEletronico<,>));
            Container.RegisterType(typeof(IEntityAtivosFiltroDevolucao<,>), typeof(EntityAtivoFiltroDevolucao<,>));
            Container.RegisterType(typeof(IEntityInativosFiltroDevolucao<,>), typeof(EntityInativoFiltroDevolucao<,>));
            Container.RegisterType(typeof(IEntityFiltroManifestoEletronicoDocumentoFiscal<,>), typeof(EntityFiltroManifestoEletronicoDocumentoFiscal<,>));
            Container.RegisterType(typeof(IEntityFiltroManifestacaoDestinatario<,>), typeof(EntityFiltroManifestacaoDestinatario<,>));
            Container.RegisterType(typeof(IEntityFiltroManifestacaoDestinatarioCte<,>), typeof(EntityFiltroManifestacaoDestinatarioCte<,>));
            Container.RegisterType(typeof(IEntityAtivosBoleto<,>), typeof(EntityAtivoFiltroBoleto<,>));
            Container.RegisterType(typeof(IEntityInativoBoleto<,>), typeof(EntityInativoFiltroBoleto<,>));
            Container.RegisterType(typeof(IEntityFiltroControleEntrega<,>), typeof(EntityFiltroControleEntrega<,>));
            Container.RegisterType(typeof(IEntityAtivoFiltroTurno<,>), typeof(EntityAtivoFiltroTurno<,>));
            Container.RegisterType(typeof(IEntityInativoFiltroTurno<,>), typeof(EntityInativoFiltroTurno<,>));
            Container.RegisterType(typeof(IEntityAtivosSemPaginacao<,>), typeof(EntityAtivosSemPaginacao<,>));
            Container.RegisterType(typeof(IEntityInativosSemPaginacao<,>), typeof(EntityInativosSemPaginacao<,>));
            Container.RegisterType(typeof(IEntityInativosFiltroPagarReceber<,>), typeof(EntityInativoFiltroPagarReceber<,>));
            Container.RegisterType(typeof(IEntityAtivosFiltroPagarReceber<,>), typeof(EntityAtivoFiltroPagarReceber<,>));
            Container.RegisterType(typeof(IEntityInativosFiltroProdutoServico<,>), typeof(EntityInativoFiltroProdutoServico<,>));
            Container.RegisterType(typeof(IEntityAtivosFiltroProdutoServico<,>), typeof(EntityAtivoFiltroProdutoServico<,>));
            Container.RegisterType(typeof(IEntityInativosFiltroPessoa<,>), typeof(EntityInativoFiltroPessoa<,>));
            Container.RegisterType(typeof(IEntityAtivosFiltroPessoa<,>), typeof(EntityAtivoFiltroPessoa<,>));
            Container.RegisterType(typeof(IEntityInativosFiltroTicket<,>), typeof(EntityInativoFiltroTicket<,>));
            Container.RegisterType(typeof(IEntityAtivosFiltroTicket<,>), typeof(EntityAtivoFiltroTicket<,>));
            Container.RegisterType(typeof(IEntityAtivosGestaoContrato<,>), typeof(EntityAtivoFiltroGestaoContrato<,>));
            Container.RegisterType(typeof(IEntityInativoGestaoContrato<,>), typeof(EntityInativoFiltroGestaoContrato<,>));
            Container.RegisterType(typeof(IEntityAtivosFiltroRomaneioCarga<,>), typeof(EntityAtivosFiltroRomaneioCarga<,>));
            Container.RegisterType(typeof(IEntityAtivosFiltroRomaneioConhecimentoTransporteEletronico<,>), typeof(EntityAtivosFiltroRomaneioConhecimentoTransporteEletronico<,>));
            Container.RegisterType(typeof(IEntityFiltroOrcamentoIndustria<,>), typeof(EntityFiltroOrcamentoIndustria));
            Container.RegisterType(typeof(IEntityFiltroOrdemProducao<,>), typeof(EntityFiltroOrdemProducao));
            Container.RegisterType(typeof(IEntityFiltroOrdemDesmontagem<,>), typeof(EntityFiltroOrdemDesmontagem));
            Container.RegisterType(typeof(IEntityFiltroProgramacaoIndustria<,>), typeof(EntityFiltroProgramacaoIndustria));
            Container.RegisterType<IArquivoAuxiliarService, ArquivoAuxiliarService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<ITransmissaoClienteReducaoZService, TransmissaoClienteReducaoZService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEnvioPafEcfService, EnvioPafEcfService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImpressaoRelatorioService, ImpressaoRelatorioService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IArquivoFiscalCatalogoService, ArquivoFiscalCatalogoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IGeracaoAutomaticaArquivosFiscaisService, GeracaoAutomaticaArquivosFiscaisService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegeneracaoAutomaticaTimerService, RegeneracaoAutomaticaTimerService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IBoletoProxyService, BoletoProxyService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IInteracaoBarraTarrefaService, InteracaoBarraTarrefaService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IImpressaoDigitalService, ImpressaoDigitalService>(new ContainerControlledLifetimeManager());

            Container.RegisterType(typeof(IEntityAtivosMovimentacaoCtrc<,>), typeof(EntityAtivoFiltroMovimentacaoCtrc<,>));
            Container.RegisterType(typeof(IEntityInativosMovimentacaoCtrc<,>), typeof(EntityInativoFiltroMovimentacaoCtrc<,>));
            Container.RegisterType(typeof(IEntityInativosFiltroGrupoMenuRapido<,>), typeof(EntityInativoFiltroGrupoMenuRapido<,>));
            Container.RegisterType(typeof(IEntityAtivosFiltroGrupoMenuRapido<,>), typeof(EntityAtivoFiltroGrupoMenuRapido<,>));

            Container.RegisterTypeForNavigation<InclusaoChequeFichaView>();
            Container.RegisterType<Seletor<IPainel>>();
            Container.RegisterType<IPainelTitulo, PainelTitulo>();
            // An open generic registered with ContainerControlledLifetimeManager gets one instance
            // per closed type. RepositoryRead<X> and RepositoryRead<Y> are separate singletons,
            // while repeated resolutions of IRepositoryRead<X> return the same object.
            Container.RegisterType(typeof(IRepositoryBaseWrite<>), typeof(RepositoryBaseWrite<>), new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(IRepositoryRead<>), typeof(RepositoryRead<>), new ContainerControlledLifetimeManager());

            Container.RegisterType(typeof(IRepositoryEmpresaRead<>), typeof(RepositoryEmpresaRead<>), new ContainerControlledLifetimeManager());

            Container.RegisterType(typeof(IRepositoryPafWrite<>), typeof(RepositoryPafWrite<>), new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(IRepositoryPafBaseWrite<>), typeof(RepositoryPafBaseWrite<>), new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(IRepositoryTreeRead<>), typeof(RepositoryTreeRead<>), new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(IRepositoryTreeWrite<>), typeof(RepositoryTreeWrite<>), new ContainerControlledLifetimeManager());
            Container.RegisterType(typeof(IRepositoryWrite<>), typeof(RepositoryWrite<>), new ContainerControlledLifetimeManager());
            Container.RegisterType<IEstoqueRepositoryWrite, EstoqueRepositoryWrite>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEstoqueFisicoQuantidadeRepositoryWrite, EstoqueFisicoQuantidadeRepositoryWrite>(new ContainerControlledLifetimeManager());
            // The factory is itself a singleton, so the chain in the next registration sets a
            // value on that one shared factory before calling Criar.
            Container.RegisterType<ProdutoServicoEmpresaRepositoryReadFactory>(new ContainerControlledLifetimeManager());
            // InjectionFactory runs the lambda on the first resolution of
            // IProdutoServicoEmpresaRepositoryRead, not here. That is why it can use
            // TributacaoFederalRepositoryRead, which is registered further down. The lambda
            // resolves the concrete class rather than ITributacaoFederalRepositoryRead and sets it
            // on the factory before Criar. The singleton lifetime then caches the created
            // repository for later resolutions.
            Container.RegisterType<IProdutoServicoEmpresaRepositoryRead>(new ContainerControlledLifetimeManager(), new InjectionFactory(container => container.Resolve<ProdutoServicoEmpresaRepositoryReadFactory>().SetarTributacaoFederalRepositoryRead(container.Resolve<TributacaoFederalRepositoryRead>()).Criar()));
            Container.RegisterType<IMovimentacaoRepositoryRead, MovimentacaoRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPrecoRepositoryRead, PrecoRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ITributacaoFederalRepositoryRead, TributacaoFederalRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IGrupoRepositoryRead, GrupoRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ITabelaPrecoRepositoryRead, TabelaPrecoRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IPessoaRepositoryRead, PessoaRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<KitRepositoryReadFactory>(new ContainerControlledLifetimeManager());
            // Same lazy pattern. The singleton KitRepositoryReadFactory is resolved through the
            // container so its own dependencies are injected, and the result of Criar is cached as
            // the IKitRepositoryRead singleton.
            Container.RegisterType<IKitRepositoryRead>(new ContainerControlledLifetimeManager(), new InjectionFactory(container => container.Resolve<KitRepositoryReadFactory>().Criar()));
            Container.RegisterType<IConfiguracaoRepositoryRead, ConfiguracaoRepositoryRead>(new ContainerControlledLifetimeManager());

            // Uses a static factory method, so the lambda ignores its container argument and the
            // container supplies nothing to this repository; only the created instance is cached.
            Container.RegisterType<IProdutoServicoRepositoryRead>(new ContainerControlledLifetimeManager(), new InjectionFactory(container => ProdutoServicoRepositoryReadFactory.Criar()));

            Container.RegisterType<IRegistroPafEcfRepositoryRead, RegistroPafEcfRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUsuarioRepositoryRead, UsuarioRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IRegistroWindowsService, RegistroWindowsService>(new ContainerControlledLifetimeManager());

            Container.RegisterType<IContaRepositoryRead, ContaRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<DalroTorRapidoService, AcessoRapidoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ICardapioRepositoryRead, CardapioRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMenuRapidoRepositoryRead, MenuRapidoRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IMenuRapidoRepositoryWrite, MenuRapidoRepositoryWrite>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IGrupoMenuRepositoryWrite, GrupoMenuRepositoryWrite>(new ContainerControlledLifetimeManager());
            // Registered as its own concrete type. InitializeInstances resolves it at the end of
            // ConfigureContainer, so it is constructed during startup, and later resolutions
            // return that same instance.
            Container.RegisterType<NancyHostService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEstoqueQuantidadeRepositoryRead, EstoqueQuantidadeRepositoryRead>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IFileIoWrapper, FileIoWrapper>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IAssinaturaWrapper, AssinaturaWrapper>(new ContainerControlledLifetimeManager());

            // These must follow every registration above. ConfigureLoader resolves
            // IEventPublisher, and InitializeInstances builds NancyHostService, whose dependencies
            // must already be registered when it is constructed.
            ConfigureLoader();
            InitializeInstances();

            // Runs last, so the container passed to DadosSistema already holds every registration
            // and the singletons built by the two calls just above.
            DadosSistema.SetarContainer(Container);
        }

        /// <summary>
        /// The base Run performs the whole Prism startup, including module initialization, on the
        /// calling thread. Only after it returns is the loader shown and
        /// MongoMap.InitProducaoClient moved onto the thread pool, so the calling thread is not
        /// blocked while the mapping runs.
        /// </summary>
        public override void Run(bool runWithDefaultConfiguration)
        {
            base.Run(runWithDefaultConfiguration);

            LoaderProcessoService.MostrarLoader("Carregando...");

            // No cancellation token is passed, so the task ends only as completed or faulted, and
            // the continuation below runs in both cases.
            Task.Run(() =>
            {
                ConfigureMaps();
            }).ContinueWith(x =>
                            {
                                // ContinueWith is given no scheduler, so it uses
                                // TaskScheduler.Current, which outside a running task is the
                                // default pool scheduler. EsconderLoader, the error display and
                                // Publish therefore run off the UI thread, and subscribers of
                                // MongoDbConfiguradoEvent that touch WPF objects must go through
                                // the dispatcher. The loader is hidden before the fault check so
                                // that it goes away on both paths.
                                LoaderProcessoService.EsconderLoader();

                                // x.Exception is an AggregateException that wraps whatever
                                // ConfigureMaps threw. On this path the return skips the publish,
                                // so subscribers never receive MongoDbConfiguradoEvent for this
                                // start.
                                if (x.IsFaulted)
                                {
                                    HelperException.ShowLastException(x.Exception, "", false, false);
                                    return;
                                }

                                // Resolves the singleton publisher that was also given to
                                // LoaderProcessoService. The event is raised only after
                                // InitProducaoClient has finished without throwing.
                                Container.Resolve<IEventPublisher>().Publish(new MongoDbConfiguradoEvent());
                            });
        }

        /// <summary>
        /// Prism calls this at the end of the base Run, after InitializeShell has shown the main
        /// window. DispatcherHelper.UpdateLayoutAndDoEvents runs before the modules from the
        /// .\Modulos catalog are loaded and initialized.
        /// </summary>
        protected override void InitializeModules()
        {
            DispatcherHelper.UpdateLayoutAndDoEvents();
            base.InitializeModules();
        }

        #region memetodos

        /// <summary>
        /// Static and process-wide. It is called first in ConfigureContainer, before
        /// MongoMap.Convention and every registration, so this factory is already set for any code
        /// constructed or resolved during container setup.
        /// </summary>
        private static void ConfigureFactories()
        {
            LoggerFactory.SetCurrent(new TraceSourceLogFactory());
        }

        /// <summary>
        /// Resolves the singleton, so LoaderProcessoService receives the same publisher object that
        /// Run later uses to publish MongoDbConfiguradoEvent.
        /// </summary>
        private void ConfigureLoader()
        {
            LoaderProcessoService.SetarEventPublisher(Container.Resolve<IEventPublisher>());
        }

        /// <summary>
        /// Called only from the Task.Run in Run, on a pool thread. An exception thrown here does
        /// not reach the caller of Run; it surfaces only through the faulted task handled in the
        /// continuation.
        /// </summary>
        private void ConfigureMaps()
        {
            MongoMap.InitProducaoClient();
        }

        /// <summary>
        /// Eager resolution: without this call the NancyHostService singleton would not be built
        /// until something first asked the container for it.
        /// </summary>
        private void InitializeInstances()
        {
            Container.Resolve<NancyHostService>();
        }

        #endregion memetodos
    }
}
