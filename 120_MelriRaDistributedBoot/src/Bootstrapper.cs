using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.ConfiguracoesModulo;
using MelriRa.Application.Core.Contracts.ConfiguracoesServidorModulo;
using MelriRa.Application.Core.Contracts.ConversoresModulo;
using MelriRa.Application.Core.Contracts.EntradasModulo;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Core.Contracts.MercadosLivresModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Contracts.ShopeesModulo;
using MelriRa.Application.Main.AuxiliaresModulo.Services;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.ComprasModulo;
using MelriRa.Application.Main.ConversoresModulo;
using MelriRa.Application.Main.EntradasModulo.Services;
using MelriRa.Application.Main.FinanceirosModulo.Services;
using MelriRa.Application.Main.IndustriasModulo.Services;
using MelriRa.Application.Main.MercadosLivresModulo;
using MelriRa.Application.Main.MobileDevices;
using MelriRa.Application.Main.MobileDevices.Services;
using MelriRa.Application.Main.MovimentacoesModulo;
using MelriRa.Application.Main.ShopeesModulo;
using MelriRa.Distributed.Wcf.Core.Ioc;
using MelriRa.Distributed.Wcf.Core.Policys;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AnuncioMercadoLivre;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesExtras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.StatusDavOsCadastros;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosCarga;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico;
using MelriRa.Domain.Main.Handlers;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Services;
using MelriRa.Domain.Main.Services.AuxiliaresSer;
using MelriRa.Domain.Main.Services.AuxiliaresSer.Abastecimentos;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivoLivroCaixaDigitalProdutorRural;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.AlterdataContabil;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.ArquivoCsv;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.QuestorContabil;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Siescon;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Domain.Main.Services.FinanceiroSer;
using MelriRa.Domain.Main.Services.FinanceiroSer.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Services;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Event;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Wrapper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Wrapper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Mappings;
using MelriRa.Infrastructure.Data.Main.Repositories;
using SimpleInjector;
using SimpleInjector.Advanced;
using SimpleInjector.Integration.Wcf;
using System.ServiceModel;
using System;
using System.Configuration;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.PlatformServices;

namespace MelriRa.Distributed.Boot
{
    /// <summary>
    /// All setup happens in the type initializer, which runs the first time any code touches
    /// Bootstrapper.Container. The CLR runs it once per AppDomain and makes other threads that
    /// touch the type wait until it finishes. If it throws, the type stays unusable and every later
    /// access gets a TypeInitializationException wrapping that first error. So a bad registration,
    /// a failing startup call or a broken configuration takes the whole host down rather than
    /// leaving a half-built container behind.
    /// </summary>
    public static class Bootstrapper
    {
        /// <summary>
        /// Written once, near the end of the static constructor, after every registration is in
        /// place; readonly means only that constructor can assign it. IniciarInstancias resolves
        /// through this field, not through the local variable. The assignment therefore has to stay
        /// ahead of that call, or every GetInstance there would hit a null reference.
        /// </summary>
        public static readonly Container Container;

        /// <summary>
        /// The order of steps matters. Logging and Mongo mapping are set up before the container
        /// exists. All Register calls come before the first GetInstance, because SimpleInjector
        /// locks a container on its first resolution and throws on any later registration.
        /// DomainEvent.Container and the Container field are set before IniciarInstancias, so
        /// components built during startup can raise domain events and resolve through the field.
        /// </summary>
        static Bootstrapper()
        {
            ConfigureFactories();
            // Runs before the container is created. It picks between the conversion mapping and
            // the production server mapping; exactly one of the two is initialised in a given
            // process.
            ConfigureMaps();

            // One container serves the whole process. Every call below mutates it while it is
            // still unlocked, so a new registration added anywhere after the first GetInstance
            // would throw at startup.
            var container = new Container();
            // Scoped services, whether registered with Lifestyle.Scoped or taking the scoped
            // branch of the hybrid lifestyle, live for one WCF operation. SimpleInjector's WCF
            // integration creates them once per operation and disposes the disposable ones when
            // the operation ends. Resolving a Lifestyle.Scoped service with no operation in
            // progress throws. Every service that IniciarInstancias resolves directly is either a
            // hybrid or a singleton registration.
            container.Options.DefaultScopedLifestyle = new WcfOperationLifestyle();
            // With this behaviour set, SimpleInjector also fills the properties that
            // ImportPropertySelectionBehavior selects, on top of constructor injection. Without
            // it, the container would inject through constructors only.
            container.Options.PropertySelectionBehavior = new ImportPropertySelectionBehavior();

            // The predicate is checked at each resolution. Example:
            // GetInstance<IContaAppService>() called in two different WCF operations yields two
            // instances, each reused for the rest of its own operation. The same call made on a
            // thread with no OperationContext yields one shared instance for the life of the
            // process. Any state a hybrid component keeps is therefore per request inside WCF but
            // global outside it.
            var hybridLifestyle = Lifestyle.CreateHybrid(() => OperationContext.Current != null, Lifestyle.Scoped, Lifestyle.Singleton);

            // Crosscutting
            container.RegisterSingleton<IEventPublisher, EventPublisher>();
            // Open generic registration. Each closed IDomainService<T> that a consumer asks for is
            // built as DomainService<T> for the same T when first needed, and then kept per
            // operation or per process like every other hybrid registration.
            container.Register(typeof(IDomainService<>), typeof(DomainService<>), hybridLifestyle);

            // Services Domínio
            container.Register(typeof(IProdutoServicoEmpresaService), typeof(ProdutoServicoEmpresaService), hybridLifestyle);
            // Each interface here maps to exactly one implementation. Registering the same
            // interface a second time would make SimpleInjector throw, because overriding
            // registrations is not enabled on this container.
            container.Register(typeof(ISintegraService), typeof(SintegraService), hybridLifestyle);
            container.Register(typeof(IRegistrosPafEcfService), typeof(RegistrosPafEcfService), hybridLifestyle);
            container.Register(typeof(ISpedFiscalService), typeof(SpedFiscalService), hybridLifestyle);
            container.Register(typeof(ILivroCaixaDigitalProdutorRuralService), typeof(LivroCaixaDigitalProdutorRuralService), hybridLifestyle);
            container.Register(typeof(IEfdContribuicaoService), typeof(EfdContribuicaoService), hybridLifestyle);
            container.Register(typeof(ICartaCorrecaoService), typeof(CartaCorrecaoService), hybridLifestyle);
            container.Register(typeof(IInutilizacaoService), typeof(InutilizacaoService), hybridLifestyle);
            container.Register(typeof(IStatusServicoNfeService), typeof(StatusServicoNfeService), hybridLifestyle);
            container.Register(typeof(IInventarioService), typeof(InventarioService), hybridLifestyle);
            container.Register(typeof(IAbastecimentoService), typeof(AbastecimentoService), hybridLifestyle);
            container.Register(typeof(IFarmaciaPopularIdentificacaoService), typeof(FarmaciaPopularIdentificacaoService), hybridLifestyle);
            container.Register(typeof(IFarmaciaPopularService), typeof(FarmaciaPopularService), hybridLifestyle);
            container.Register(typeof(IArquivoFortesFiscalService), typeof(ArquivoFortesFiscalService), hybridLifestyle);
            container.Register(typeof(IArquivoQuestorContabilService), typeof(ArquivoQuestorContabilService), hybridLifestyle);
            container.Register(typeof(IArquivoSiesconService), typeof(ArquivoSiesconService), hybridLifestyle);
            container.Register(typeof(IArquivoCsvService), typeof(ArquivoCsvService), hybridLifestyle);
            container.Register(typeof(IArquivoEfphService), typeof(ArquivoEfphService), hybridLifestyle);
            container.Register(typeof(IArquivoDominioService), typeof(ArquivoDominioService), hybridLifestyle);
            container.Register(typeof(IArquivoAlterdataContabilService), typeof(ArquivoAlterdataContabilService), hybridLifestyle);
            container.Register(typeof(IBoletoProxyService), typeof(BoletoProxyService), hybridLifestyle);

            // Repositórios de leitura e escrita para classes do Core
            container.Register(typeof(IRepositoryBaseWrite<>), typeof(RepositoryBaseWrite<>), hybridLifestyle);
            // Open generic repositories for core classes. A request such as
            // IRepositoryRead<Configuracao> is closed to RepositoryRead<Configuracao> for the same
            // type argument. The aggregate-specific interfaces further down are separate services,
            // so a generic request is always answered by the generic class and never by a
            // specialised repository such as ContaRepositoryRead.
            container.Register(typeof(IRepositoryEmpresaRead<>), typeof(RepositoryEmpresaRead<>), hybridLifestyle);
            container.Register(typeof(IRepositoryPafBaseWrite<>), typeof(RepositoryPafBaseWrite<>), hybridLifestyle);
            container.Register(typeof(IRepositoryPafWrite<>), typeof(RepositoryPafWrite<>), hybridLifestyle);
            // This registration supplies every generic read the startup code asks for. For
            // example, IRepositoryRead<IfoodOptionGroup> becomes RepositoryRead<IfoodOptionGroup>,
            // built when first requested.
            container.Register(typeof(IRepositoryRead<>), typeof(RepositoryRead<>), hybridLifestyle);
            container.Register(typeof(IRepositoryTreeRead<>), typeof(RepositoryTreeRead<>), hybridLifestyle);
            container.Register(typeof(IRepositoryTreeWrite<>), typeof(RepositoryTreeWrite<>), hybridLifestyle);
            // IRepositoryWrite<> is a service of its own, distinct from IRepositoryBaseWrite<>.
            // The startup code only ever asks for the base-write form.
            container.Register(typeof(IRepositoryWrite<>), typeof(RepositoryWrite<>), hybridLifestyle);

            // Repositorios de leitura e escrita - Aggregates
            container.Register<ICardapioRepositoryRead, CardapioRepositoryRead>(hybridLifestyle);
            // Aggregate repositories register their read and write sides as distinct services. A
            // component that needs both must depend on both interfaces. Inside one WCF operation,
            // each interface resolves to a single instance shared by every consumer in that
            // operation.
            container.Register<IMenuRapidoRepositoryRead, MenuRapidoRepositoryRead>(hybridLifestyle);
            container.Register<IMenuRapidoRepositoryWrite, MenuRapidoRepositoryWrite>(hybridLifestyle);
            container.Register<IGrupoMenuRepositoryWrite, GrupoMenuRepositoryWrite>(hybridLifestyle);
            container.Register<IConfiguracaoRepositoryRead, ConfiguracaoRepositoryRead>(hybridLifestyle);
            container.Register<IConfiguracaoServidorRepositoryRead, ConfiguracaoServidorRepositoryRead>(hybridLifestyle);
            container.Register<IContaRepositoryWrite, ContaRepositoryWrite>(hybridLifestyle);
            container.Register<IContaRepositoryRead, ContaRepositoryRead>(hybridLifestyle);
            container.Register<IEstoqueRepositoryWrite, EstoqueRepositoryWrite>(hybridLifestyle);
            // Estoque quantities get only a read registration here, while the estoque itself gets
            // only the write registration on the line above.
            container.Register<IEstoqueQuantidadeRepositoryRead, EstoqueQuantidadeRepositoryRead>(hybridLifestyle);
            container.Register<IGrupoRepositoryRead, GrupoRepositoryRead>(hybridLifestyle);
            container.Register<IGrupoRepositoryWrite, GrupoRepositoryWrite>(hybridLifestyle);
            container.Register<IPropriedadeRuralRepositoryWrite, PropriedadeRuralRepositoryWrite>(hybridLifestyle);
            container.Register<IPropriedadeRuralRepositoryRead, PropriedadeRuralRepositoryRead>(hybridLifestyle);
            container.Register<IMovimentacaoRepositoryRead, MovimentacaoRepositoryRead>(hybridLifestyle);
            container.Register<IMovimentacaoRepositoryWrite, MovimentacaoRepositoryWrite>(hybridLifestyle);
            container.Register<IXmlMovimentacaoRepositoryWrite, XmlMovimentacaoRepositoryWrite>(hybridLifestyle);
            container.Register<IXmlMovimentacaoRepositoryRead, XmlMovimentacaoRepositoryRead>(hybridLifestyle);
            container.Register<IMovimentoContaRepositoryRead, MovimentoContaRepositoryRead>(hybridLifestyle);
            container.Register<IMovimentoContaRepositoryWrite, MovimentoContaRepositoryWrite>(hybridLifestyle);
            container.Register<IManifestacaoDestinatarioRepositoryWrite, ManifestacaoDestinatarioRepositoryWrite>(hybridLifestyle);
            container.Register<INaturezaOperacaoRepositoryRead, NaturezaOperacaoRepositoryRead>(hybridLifestyle);
            container.Register<INaturezaOperacaoRepositoryWrite, NaturezaOperacaoRepositoryWrite>(hybridLifestyle);
            container.Register<ISegmentacaoRepositoryRead, SegmentacaoRepositoryRead>(hybridLifestyle);
            container.Register<IObjetoRepositoryRead, ObjetoRepositoryRead>(hybridLifestyle);
            // Open generic inside a block of closed registrations. IParcelaRepositoryRead<T>
            // closes to ParcelaRepositoryRead<T> for whatever T is requested.
            container.Register(typeof(IParcelaRepositoryRead<>), typeof(ParcelaRepositoryRead<>), hybridLifestyle);
            container.Register<IPessoaRepositoryRead, PessoaRepositoryRead>(hybridLifestyle);
            container.Register<IPessoaRepositoryWrite, PessoaRepositoryWrite>(hybridLifestyle);
            container.Register<IPrecoRepositoryPafWrite, PrecoRepositoryPafWrite>(hybridLifestyle);
            container.Register<IPrecoRepositoryRead, PrecoRepositoryRead>(hybridLifestyle);
            container.Register<ITributacaoFederalRepositoryRead, TributacaoFederalRepositoryRead>(hybridLifestyle);
            // The factory class is registered as itself so the delegate on the next line can
            // obtain it with its own constructor dependencies supplied by the container.
            container.Register<ProdutoServicoEmpresaRepositoryReadFactory>(hybridLifestyle);
            // IProdutoServicoEmpresaRepositoryRead has no direct implementation mapping. On each
            // resolution (once per operation, or once for the process outside WCF), the delegate
            // takes the factory, passes it a TributacaoFederalRepositoryRead through
            // SetarTributacaoFederalRepositoryRead, and returns whatever Criar builds. The
            // tributação repository is requested as the concrete class, not through
            // ITributacaoFederalRepositoryRead. It therefore does not share the instance held by
            // that interface's hybrid registration above.
            container.Register<IProdutoServicoEmpresaRepositoryRead>(() => container.GetInstance<ProdutoServicoEmpresaRepositoryReadFactory>().SetarTributacaoFederalRepositoryRead(container.GetInstance<TributacaoFederalRepositoryRead>()).Criar(), hybridLifestyle);
            container.Register<IProdutoServicoEmpresaRepositoryWrite, ProdutoServicoEmpresaRepositoryWrite>(hybridLifestyle);
            container.Register<IProdutoServicoRepositoryWrite, ProdutoServicoRepositoryWrite>(hybridLifestyle);
            container.Register<IProdutoServicoRepositoryRead, ProdutoServicoRepositoryRead>(hybridLifestyle);
            container.Register<IReceitaRepositoryWrite, ReceitaRepositoryWrite>(hybridLifestyle);
            container.Register<IReceitaRepositoryRead, ReceitaRepositoryRead>(hybridLifestyle);
            container.Register<IParcelaRecebimentoRepositoryWrite, ParcelaRecebimentoRepositoryWrite>(hybridLifestyle);
            container.Register<IParcelaPagamentoRepositoryWrite, ParcelaPagamentoRepositoryWrite>(hybridLifestyle);
            container.Register<IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead, RelacaoProdutoServicoEmpresaFornecedorRepositoryRead>(hybridLifestyle);
            container.Register<ISequenciaMovimentacaoRepositoryWrite, SequenciaMovimentacaoRepositoryWrite>(hybridLifestyle);
            container.Register<ISequenciaMovimentacaoRepositoryRead, SequenciaMovimentacaoRepositoryRead>(hybridLifestyle);
            container.Register<ISequenciaNossoNumeroRepositoryWrite, SequenciaNossoNumeroRepositoryWrite>(hybridLifestyle);
            container.Register<ITabelaPrecoRepositoryRead, TabelaPrecoRepositoryRead>(hybridLifestyle);
            container.Register<IUsuarioRepositoryRead, UsuarioRepositoryRead>(hybridLifestyle);
            container.Register<IUsuarioRepositoryWrite, UsuarioRepositoryWrite>(hybridLifestyle);
            container.Register<IBoletoRepositoryRead, BoletoRepositoryRead>(hybridLifestyle);
            container.Register<TanqueRepositoryReadFactory>(hybridLifestyle);
            // Same factory pattern as for the product repository, but without any setup call: the
            // delegate resolves the factory and returns the result of Criar. The write side on the
            // next line is an ordinary interface-to-class mapping.
            container.Register<ITanqueRepositoryRead>(() => container.GetInstance<TanqueRepositoryReadFactory>().Criar(), hybridLifestyle);
            container.Register<ITanqueRepositoryWrite, TanqueRepositoryWrite>(hybridLifestyle);
            container.Register<IVolumeInicialRepositoryRead, VolumeInicialRepositoryRead>(hybridLifestyle);
            container.Register<IBicoRepositoryRead, BicoRepositoryRead>(hybridLifestyle);
            container.Register<IAnimalRepositoryRead, AnimalRepositoryRead>(hybridLifestyle);
            container.Register<IRegistroPafEcfRepositoryWrite, RegistroPafEcfRepositoryWrite>(hybridLifestyle);
            container.Register<IRegistroPafEcfRepositoryRead, RegistroPafEcfRepositoryRead>(hybridLifestyle);
            container.Register<ITurnoRepositoryRead, TurnoRepositoryRead>(hybridLifestyle);
            container.Register<IContadorSenhaRepositoryWrite, ContadorSenhaRepositoryWrite>(hybridLifestyle);
            container.Register<IAgendamentoRepositoryWrite, AgendamentoRepositoryWrite>(hybridLifestyle);
            container.Register<IAgendamentoRepositoryRead, AgendamentoRepositoryRead>(hybridLifestyle);
            container.Register<ICotacaoRepositoryRead, CotacaoRepositoryRead>(hybridLifestyle);
            container.Register<ICotacaoRepositoryWrite, CotacaoRepositoryWrite>(hybridLifestyle);
            container.Register<ITransferenciaRepositoryRead, TransferenciaRepositoryRead>(hybridLifestyle);
            container.Register<IOrcamentoIndustriaRepositoryRead, OrcamentoIndustriaRepositoryRead>(hybridLifestyle);
            container.Register<IEstoqueFisicoQuantidadeRepositoryWrite, EstoqueFisicoQuantidadeRepositoryWrite>(hybridLifestyle);
            container.Register<IEstoqueFisicoQuantidadeRepositoryRead, EstoqueFisicoQuantidadeRepositoryRead>(hybridLifestyle);
            container.Register<IOrdemProducaoRepositoryRead, OrdemProducaoRepositoryRead>(hybridLifestyle);
            container.Register<IKitRepositoryRead, KitRepositoryRead>(hybridLifestyle);
            container.Register<IKitRepositoryWrite, KitRepositoryWrite>(hybridLifestyle);
            container.Register<IOrdemDesmontagemRepositoryRead, OrdemDesmontagemRepositoryRead>(hybridLifestyle);
            container.Register<IPerfilRepositoryWrite, PerfilRepositoryWrite>(hybridLifestyle);
            container.Register<IRequisicaoExternaRepositoryWrite, RequisicaoExternaRepositoryWrite>(hybridLifestyle);
            container.Register<IGestaoContratoRepositoryRead, GestaoContratoRepositoryRead>(hybridLifestyle);
            container.Register<IHospedagemRepositoryRead, HospedagemRepositoryRead>(hybridLifestyle);
            container.Register<IConhecimentoTransporteEletronicoRepositoryRead, ConhecimentoTransporteEletronicoRepositoryRead>(hybridLifestyle);
            container.Register<IMovimentacaoCtrcRepositoryRead, MovimentacaoCtrcRepositoryRead>(hybridLifestyle);
            container.Register<IRomaneioCargaRepositoryRead, RomaneioCargaRepositoryRead>(hybridLifestyle);
            container.Register<IRomaneioConhecimentoTransporteEletronicoRepositoryRead, RomaneioConhecimentoTransporteEletronicoRepositoryRead>(hybridLifestyle);

            // Infra - Wrappers
            container.Register<IFileIoWrapper, FileIoWrapper>(Lifestyle.Singleton);
            // HashWrapper is hybrid, while the wrappers on either side of it are singletons. A
            // hash wrapper is therefore per operation inside WCF and shared process-wide outside
            // it.
            container.Register<IHashWrapper, HashWrapper>(hybridLifestyle);
            // Singleton: one AssinaturaWrapper for the whole process, used by concurrent
            // operations at the same time, so any state it holds is seen by every request.
            container.Register<IAssinaturaWrapper, AssinaturaWrapper>(Lifestyle.Singleton);
            // One instance of this service is shared by every caller for the life of the process.
            container.Register<IRegistroWindowsService, RegistroWindowsService>(Lifestyle.Singleton);

            // EventLoopScheduler runs everything scheduled on it on one dedicated thread, one item
            // at a time. As a singleton, every consumer of IScheduler shares that single thread,
            // so a long scheduled action delays all others queued behind it.
            container.RegisterSingleton<IScheduler>(() => new EventLoopScheduler());
            // Registers whatever type ObterSistemaPorCnpjEmpresa returns, inferred from the
            // delegate, as a service of its own. The delegate runs at resolution time, so it can
            // reference Habilitacao even though Habilitacao is registered as a singleton a few
            // lines further down. Inside a WCF operation the lookup runs once per operation;
            // outside, its first result is kept for the process.
            container.Register(() => container.GetInstance<Habilitacao>().ObterSistemaPorCnpjEmpresa(), hybridLifestyle);

            container.Register<IInformacaoNutricionalRepositoryWrite, InformacaoNutricionalRepositoryWrite>(hybridLifestyle);
            container.Register<IInformacaoExtraRepositoryWrite, InformacaoExtraRepositoryWrite>(hybridLifestyle);
            container.Register<IStatusDavOsCadastroRepositoryWrite, StatusDavOsCadastroRepositoryWrite>(hybridLifestyle);
            container.Register<IVersaoProcessosRepositoryWrite, VersaoProcessosRepositoryWrite>(hybridLifestyle);
            container.Register<IAgrupamentoQuartoRepositoryRead, AgrupamentoQuartoRepositoryRead>(hybridLifestyle);
            container.Register<IAnuncioMercadoLivreRepositoryWrite, AnuncioMercadoLivreRepositoryWrite>(hybridLifestyle);

            // Registro Máquina Singleton
            container.Register<Habilitacao>(Lifestyle.Singleton);
            container.Register<INCMNBSService, NCMNBSService>(hybridLifestyle);
            container.Register<ICompartilhamentoWhatsAppRepositoryWrite, CompartilhamentoWhatsAppRepositoryWrite>(hybridLifestyle);
            // The identity comes from the WCF security context of the call being served. When the
            // context exists but its primary identity does not implement IUsuarioIdentity, the as
            // cast yields null without throwing, so the catch below is not reached and the null
            // object is not used in that case.
            container.Register<IUsuarioIdentity>(() =>
            {
                try
                {
                    return OperationContext.Current.ServiceSecurityContext.PrimaryIdentity as IUsuarioIdentity;
                }
                catch (Exception)
                {
                    // Reached when OperationContext.Current or its ServiceSecurityContext is null
                    // and dereferencing it throws, as on any thread outside a WCF call. Because
                    // the registration is hybrid, a null object resolved outside WCF is kept as
                    // the process-wide instance.
                    return new UsuarioIdentityNull();
                }
            }, hybridLifestyle);

            // Aplications - Services - Appicações
            container.Register<IInstalacaoAppService, InstalacaoAppService>(hybridLifestyle);
            // From here on, the lifestyle differs from service to service: hybrid, Scoped or
            // singleton. Changing one changes how long the service's state lives and whether it
            // can be resolved outside a WCF operation.
            container.Register<IHabilitacaoAppService, HabilitacaoAppService>(hybridLifestyle);
            container.Register<IAutorizacaoAppService, AutorizacaoAppService>(hybridLifestyle);
            // TokenAppService is a singleton. One instance serves every caller and thread, and any
            // hybrid or scoped dependency it receives is captured when it is first built and kept
            // afterwards.
            container.RegisterSingleton<ITokenAppService, TokenAppService>();
            container.Register<IConfiguracaoAppService, ConfiguracaoAppService>(hybridLifestyle);
            container.Register<IEtiquetaConfiguracaoAppService, EtiquetaConfiguracaoAppService>(hybridLifestyle);
            // Lifestyle.Scoped: these services exist only inside a WCF operation. Resolving one
            // with no active operation scope makes SimpleInjector throw, instead of falling back
            // to a process-wide instance as the hybrid registrations do.
            container.Register<IEmailModeloAppService, EmailModeloAppService>(Lifestyle.Scoped);
            container.Register<IMensagemWhatsappModeloAppService, MensagemWhatsappModeloAppService>(Lifestyle.Scoped);
            container.Register<ICompartilhamentoWhatsAppAppService, CompartilhamentoWhatsAppAppService>(Lifestyle.Scoped);
            container.Register<ISequenciaMovimentacaoAppService, SequenciaMovimentacaoAppService>(Lifestyle.Scoped);
            container.Register<IInutilizacaoAppService, InutilizacaoAppService>(Lifestyle.Scoped);
            container.Register<IDeclaracaoExportacaoAppService, DeclaracaoExportacaoAppService>(Lifestyle.Scoped);
            container.Register<IDeliveryAppService, DeliveryAppService>(Lifestyle.Scoped);
            container.Register<IGeradorArquivoSintegraAppService, GeradorArquivoSintegraAppService>(Lifestyle.Scoped);
            container.Register<IGeradorArquivoRegistrosPafEcfAppService, GeradorArquivoRegistrosPafEcfAppService>(Lifestyle.Scoped);
            container.Register<IGeradorArquivoEfdContribuicaoAppService, GeradorArquivoEfdContribuicaoAppService>(Lifestyle.Scoped);
            // From the SPED fiscal generator onward the file generators are hybrid, while the
            // three generators just above are Scoped. Only the hybrid ones can be resolved by code
            // running outside a WCF operation.
            container.Register<IGeradorArquivoSpedFiscalAppService, GeradorArquivoSpedFiscalAppService>(hybridLifestyle);
            container.Register<IGeradorArquivoLivroCaixaDigitalProdutorRuralAppService, GeradorArquivoLivroCaixaDigitalProdutorRuralAppService>(hybridLifestyle);
            container.Register<IGeradorArquivoInventarioAppService, GeradorArquivoInventarioAppService>(hybridLifestyle);
            container.Register<IGestaoEmpresarialAppService, GestaoEmpresarialAppService>(hybridLifestyle);
            container.Register<IDemonstrativoResultadoAppService, DemonstrativoResultadoAppService>(hybridLifestyle);
            container.Register<IFluxoCaixaAppService, FluxoCaixaAppService>(hybridLifestyle);
            container.Register<IBalancetePlanoContaAppService, BalancetePlanoContaAppService>(hybridLifestyle);
            container.Register<IBalanceteCentroCustoAppService, BalanceteCentroCustoAppService>(hybridLifestyle);
            container.Register<ITurnoAppService, TurnoAppService>(hybridLifestyle);
            container.Register<IPostoCombustivelAppService, PostoCombustivelAppService>(hybridLifestyle);
            container.Register<IRestauranteAppService, RestauranteAppService>(hybridLifestyle);
            container.Register<IPedidoRestauranteAppService, PedidoRestauranteAppService>(hybridLifestyle);
            container.Register<IBloqueioMesaContaClienteAppService, BloqueioMesaContaClienteAppService>(hybridLifestyle);
            container.Register<ILivroMovimentacaoCombustivelAppService, LivroMovimentacaoCombustivelAppService>(hybridLifestyle);
            container.Register<IJornadaAppService, JornadaAppService>(hybridLifestyle);
            container.Register<IJornadaRelatorioAppService, JornadaRelatorioAppService>(hybridLifestyle);
            container.Register<IGeradorArquivoContabilidadeAppService, GeradorArquivoContabilidadeAppService>(hybridLifestyle);
            container.Register<IImportacaoAbcFarmaAppService, ImportacaoAbcFarmaAppService>(hybridLifestyle);
            container.Register<IImportacaoGuiaDaFarmaciaAppService, ImportacaoGuiaDaFarmaciaAppService>(hybridLifestyle);
            container.Register<ISngpcAppService, SngpcAppService>(hybridLifestyle);
            container.Register<IAgendamentoAppService, AgendamentoAppService>(hybridLifestyle);
            container.Register<IConferenciaEstoqueAppService, ConferenciaEstoqueAppService>(hybridLifestyle);
            container.Register<INotaFiscalServicoEletronicaAppService, NotaFiscalServicoEletronicaAppService>(hybridLifestyle);
            container.Register<INotaFiscalServicoEletronicaNacionalAppService, NotaFiscalServicoEletronicaNacionalAppService>(hybridLifestyle);
            container.Register<INotaFiscalServicoEletronicaV2AppService, NotaFiscalServicoEletronicaV2AppService>(hybridLifestyle);
            container.Register<IOpcaoNotificacaoAppService, OpcaoNotificacaoAppService>(hybridLifestyle);
            container.Register<IAutoatendimentoBalancaAppService, AutoatendimentoBalancaAppService>(hybridLifestyle);
            container.Register<ISincronizacaoEcommerceAppService, SincronizacaoEcommerceAppService>(hybridLifestyle);
            container.Register<IGestaoPainelContabilAppService, GestaoPainelContabilAppService>(hybridLifestyle);
            container.Register<IGestaoSincronizacaoDominioAppService, GestaoSincronizacaoDominioAppService>(hybridLifestyle);
            container.Register<IGestaoCodigoIdentificadorOperacaoTransporteAppService, GestaoCodigoIdentificadorOperacaoTransporteAppService>(hybridLifestyle);
            container.Register<IGestaoSincronizacaoFNRHAppService, GestaoSincronizacaoFNRHAppService>(hybridLifestyle);
            container.Register<IGestaoSincronizacaoGalsazaProAppService, GestaoSincronizacaoGalsazaProAppService>(hybridLifestyle);
            container.Register<IGestaoSincronizacaoScanntechAppService, GestaoSincronizacaoScanntechAppService>(hybridLifestyle);
            container.Register<IInternacaoAppService, InternacaoAppService>(hybridLifestyle);
            container.Register<IGerenciamentoRotinaDiariaAppService, GerenciamentoRotinaDiariaAppService>(hybridLifestyle);
            container.Register<IGestaoCashbackAppService, GestaoCashbackAppService>(hybridLifestyle);
            container.Register<ICashbackExpiracaoAppService, CashbackExpiracaoAppService>(hybridLifestyle);
            container.Register<IConfiguracaoServidorAppService, ConfiguracaoServidorAppService>(hybridLifestyle);
            container.Register<INFeServidorAppService, NFeServidorAppService>(hybridLifestyle);
            // Six singletons. Five of them (IRelogioService, IIfoodService,
            // IParametrizaSoftService, IIMendesService and IConsultarSituacaoService) are resolved
            // during startup in IniciarInstancias. The last four receive their repositories there
            // through PreencherRepositorios rather than through their constructors.
            // IEcommerceService is not touched at startup and is built on first use.
            container.RegisterSingleton<IRelogioService, RelogioService>();
            container.RegisterSingleton<IIfoodService, IfoodService>();
            container.RegisterSingleton<IEcommerceService, EcommerceService>();
            container.RegisterSingleton<IParametrizaSoftService, ParametrizaSoftService>();
            container.RegisterSingleton<IIMendesService, IMendesService>();
            container.RegisterSingleton<IConsultarSituacaoService, ConsultarSituacaoService>();
            // Back to the hybrid lifestyle after the run of singletons.
            container.Register<IOutrasInformacoesService, OutrasInformacoesService>(hybridLifestyle);
            container.Register<IOutrasInformacoesTipoSegmentacaoService, OutrasInformacoesTipoSegmentacaoService>(hybridLifestyle);
            // Scoped again, so unavailable to non-WCF callers.
            container.Register<IProfissaoAppService, ProfissaoAppService>(Lifestyle.Scoped);
            container.Register<ITipoSegmentacaoAppService, TipoSegmentacaoAppService>(Lifestyle.Scoped);
            container.Register<IPerfilAppService, PerfilAppService>(hybridLifestyle);
            container.Register<IPessoaAppService, PessoaAppService>(hybridLifestyle);
            container.Register<ITipoTratamentoAppService, TipoTratamentoAppService>(hybridLifestyle);
            container.Register<IMaterialAroAppService, MaterialAroAppService>(hybridLifestyle);
            container.Register<IDoseAppService, DoseAppService>(hybridLifestyle);
            container.Register<IPosologiaAppService, PosologiaAppService>(hybridLifestyle);
            container.Register<ITipoAdministracaoAppService, TipoAdministracaoAppService>(hybridLifestyle);
            container.Register<IFormatoAroAppService, FormatoAroAppService>(hybridLifestyle);
            container.Register<IUsuarioAppService, UsuarioAppService>(hybridLifestyle);
            container.Register<IGradeAppService, GradeAppService>(Lifestyle.Scoped);
            container.Register<IRelacaoProdutoFornecedorAppService, RelacaoProdutoFornecedorAppService>(Lifestyle.Scoped);
            container.Register<ITabelaPrecoAppService, TabelaPrecoAppService>(Lifestyle.Scoped);
            container.Register<ITipoPersonalizadoAppService, TipoPersonalizadoAppService>(Lifestyle.Scoped);
            container.Register<IAlteracaoPrecoAppService, AlteracaoPrecoAppService>(Lifestyle.Scoped);
            container.Register<IRelacaoVendedorClienteAppService, RelacaoVendedorClienteAppService>(Lifestyle.Scoped);
            container.Register<ICalculoPrecoCustoAppService, CalculoPrecoCustoAppService>(Lifestyle.Scoped);
            container.Register<IPromocaoAppService, PromocaoAppService>(Lifestyle.Scoped);
            container.Register<IPromocaoScanntechAppService, PromocaoScanntechAppService>(Lifestyle.Scoped);
            container.Register<IObjetoAppService, ObjetoAppService>(Lifestyle.Scoped);
            container.Register<IKitAppService, KitAppService>(Lifestyle.Scoped);
            container.Register<ILocacaoAppService, LocacaoAppService>(Lifestyle.Scoped);
            container.Register<ICartaCorrecaoAppService, CartaCorrecaoAppService>(Lifestyle.Scoped);
            container.Register<IFreteAppService, FreteAppService>(Lifestyle.Scoped);
            // Hybrid, unlike the Scoped cadastro services on the lines just before it.
            container.Register<INaturezaOperacaoAppService, NaturezaOperacaoAppService>(hybridLifestyle);
            container.Register<ISegmentacaoAppService, SegmentacaoAppService>(hybridLifestyle);
            container.Register<IBicoAppService, BicoAppService>(Lifestyle.Scoped);
            container.Register<ITanqueAppService, TanqueAppService>(Lifestyle.Scoped);
            container.Register<ICardapioAppService, CardapioAppService>(Lifestyle.Scoped);
            container.Register<IMenuRapidoAppService, MenuRapidoAppService>(Lifestyle.Scoped);
            container.Register<IGrupoMenuAppService, GrupoMenuAppService>(Lifestyle.Scoped);
            container.Register<ILocalizacaoAppService, LocalizacaoAppService>(Lifestyle.Scoped);
            container.Register<IPlanoContaContabilAppService, PlanoContaContabilAppService>(Lifestyle.Scoped);
            container.Register<IAjusteEInformacaoValorProvenienteDocumentoFiscalAppService, AjusteEInformacaoValorProvenienteDocumentoFiscalAppService>(Lifestyle.Scoped);
            container.Register<IObservacaoDadoAdicionalAppService, ObservacaoDadoAdicionalAppService>(Lifestyle.Scoped);
            container.Register<IPredefinicaoLancamentoFinanceiroAppService, PredefinicaoLancamentoFinanceiroAppService>(Lifestyle.Scoped);
            container.Register<IConsultaServicoCreditoAppService, ConsultaServicoCreditoAppService>(hybridLifestyle);
            container.Register<IMoedaAppService, MoedaAppService>(hybridLifestyle);
            container.Register<IRelacionamentoClienteAppService, RelacionamentoClienteAppService>(hybridLifestyle);
            container.Register<IDepartamentoAppService, DepartamentoAppService>(Lifestyle.Scoped);
            container.Register<IRelacaoEspecieContaAppService, RelacaoEspecieContaAppService>(hybridLifestyle);
            container.Register<IRelacaoCfopDevolucaoAppService, RelacaoCfopDevolucaoAppService>(hybridLifestyle);
            container.Register<IInformacaoNutricionalAppService, InformacaoNutricionalAppService>(Lifestyle.Scoped);
            container.Register<IInformacaoExtraAppService, InformacaoExtraAppService>(Lifestyle.Scoped);
            container.Register<IAnimalAppService, AnimalAppService>(hybridLifestyle);
            container.Register<IEspecieAnimalAppService, EspecieAnimalAppService>(Lifestyle.Scoped);
            container.Register<IRacaAnimalAppService, RacaAnimalAppService>(Lifestyle.Scoped);
            container.Register<IBoxAppService, BoxAppService>(Lifestyle.Scoped);
            container.Register<IHospedagemAppService, HospedagemAppService>(Lifestyle.Scoped);
            container.Register<IAgrupamentoQuartoAppService, AgrupamentoQuartoAppService>(Lifestyle.Scoped);
            container.Register<IHunitAppService, HunitAppService>(Lifestyle.Scoped);
            container.Register<IPropriedadeRuralAppService, PropriedadeRuralAppService>(Lifestyle.Scoped);
            container.Register<IMetaAppService, MetaAppService>(Lifestyle.Scoped);
            container.Register<IFatorConversaoAppService, FatorConversaoAppService>(Lifestyle.Scoped);
            container.Register<IImpressoraAppService, ImpressoraAppService>(Lifestyle.Scoped);
            container.Register<IMarcaAppService, MarcaAppService>(Lifestyle.Scoped);
            container.Register<ILinhaAppService, LinhaAppService>(Lifestyle.Scoped);
            container.Register<IGrupoAppService, GrupoAppService>(Lifestyle.Scoped);
            container.Register<ISetorAppService, SetorAppService>(Lifestyle.Scoped);
            container.Register<IUnidadeMedidaAppService, UnidadeMedidaAppService>(hybridLifestyle);
            // The product and unit-of-measure services are hybrid, while the catalogue services
            // just above them (brands, lines, groups, sectors) are Scoped.
            container.Register<IProdutoServicoAppService, ProdutoServicoAppService>(hybridLifestyle);
            container.Register<INCMNBSAppService, NCMNBSAppService>(Lifestyle.Scoped);
            container.Register<ITributacaoMunicipalAppService, TributacaoMunicipalAppService>(hybridLifestyle);
            container.Register<ITributacaoEstadualAppService, TributacaoEstadualAppService>(hybridLifestyle);
            container.Register<IOperacaoFiscalAppService, OperacaoFiscalAppService>(hybridLifestyle);
            container.Register<ITributacaoFederalAppService, TributacaoFederalAppService>(hybridLifestyle);
            container.Register<ITributacaoIPIAppService, TributacaoIPIAppService>(hybridLifestyle);
            container.Register<ITributacaoPISCOFINSAppService, TributacaoPISCOFINSAppService>(hybridLifestyle);
            container.Register<ITributacaoIbsCbsAppService, TributacaoIbsCbsAppService>(hybridLifestyle);
            container.Register<ITributacaoIsAppService, TributacaoIsAppService>(hybridLifestyle);
            container.Register<IPlanoContaAppService, PlanoContaAppService>(hybridLifestyle);
            container.Register<ICentroCustoAppService, CentroCustoAppService>(hybridLifestyle);
            container.Register<IContaAppService, ContaAppService>(hybridLifestyle);
            // Account movements, receipts and payments are Scoped, unlike the hybrid account, plan
            // and cost-centre services just before them. They cannot be resolved by code running
            // outside a WCF operation.
            container.Register<IMovimentoContaAppService, MovimentoContaAppService>(Lifestyle.Scoped);
            container.Register<IRecebimentoAppService, RecebimentoAppService>(Lifestyle.Scoped);
            container.Register<IPagamentoAppService, PagamentoAppService>(Lifestyle.Scoped);
            container.Register<IFormaPagamentoAppService, FormaPagamentoAppService>(hybridLifestyle);
            container.Register<IComissaoAppService, ComissaoAppService>(hybridLifestyle);
            container.Register<IBoletoAppService, BoletoAppService>(hybridLifestyle);
            container.Register<IChequeAppService, ChequeAppService>(hybridLifestyle);
            container.Register<ITransferenciaAppService, TransferenciaAppService>(Lifestyle.Scoped);
            container.Register<ITransacaoPbmAppService, TransacaoPbmAppService>(hybridLifestyle);
            container.Register<IGestaoContratoAppService, GestaoContratoAppService>(hybridLifestyle);
            container.Register<ITipoContratoAppService, TipoContratoAppService>(Lifestyle.Scoped);
            container.Register<IComposicaoAppService, ComposicaoAppService>(Lifestyle.Scoped);
            container.Register<IRelacaoDadosFornecedorEntradaAppService, RelacaoDadosFornecedorEntradaAppService>(hybridLifestyle);
            container.Register<IRelacaoPisCofinsEntradaAppService, RelacaoPisCofinsEntradaAppService>(hybridLifestyle);
            container.Register<IDePagarAppService, DePagarAppService>(hybridLifestyle);
            // The movement, purchase, DAV, budget and fiscal-note application services in this run
            // are all Scoped.
            container.Register<IMovimentacaoSaidaAppService, MovimentacaoSaidaAppService>(Lifestyle.Scoped);
            container.Register<IMovimentacaoEntradaAppService, MovimentacaoEntradaAppService>(Lifestyle.Scoped);
            container.Register<ICompraAppService, CompraAppService>(Lifestyle.Scoped);
            container.Register<IDocumentoAuxiliarVendaAppService, DocumentoAuxiliarVendaAppService>(Lifestyle.Scoped);
            container.Register<IOrcamentoAppService, OrcamentoAppService>(Lifestyle.Scoped);
            container.Register<IDocumentoAuxiliarVendaOrdemServicoAppService, DocumentoAuxiliarVendaOrdemServicoAppService>(Lifestyle.Scoped);
            container.Register<IImpressaoImagemAnexaDavOsService, ImpressaoImagemAnexaDavOsService>(Lifestyle.Scoped);
            container.Register<INotaFiscalEletronicaEntradaAppService, NotaFiscalEletronicaEntradaAppService>(Lifestyle.Scoped);
            container.Register<INotaFiscalEletronicaSaidaAppService, NotaFiscalEletronicaSaidaAppService>(Lifestyle.Scoped);
            container.Register<INotaFiscalConsumidorEletronicaAppService, NotaFiscalConsumidorEletronicaAppService>(Lifestyle.Scoped);
            container.Register<INotaManualAppService, NotaManualAppService>(Lifestyle.Scoped);
            container.Register<IPedidoCompraAppService, PedidoCompraAppService>(Lifestyle.Scoped);
            container.Register<ICotacaoAppService, CotacaoAppService>(Lifestyle.Scoped);
            container.Register<IPreVendaAppService, PreVendaAppService>(Lifestyle.Scoped);
            container.Register<INotaFiscalServicoAppService, NotaFiscalServicoAppService>(Lifestyle.Scoped);
            // Domain-level NF-e, NFC-e, reconciliation and manifestação services are hybrid. The
            // NF-e and NFC-e ones are also resolved at startup and passed to
            // IConsultarSituacaoService. When startup runs outside an operation, that singleton
            // holds their process-wide instances.
            container.Register<INotaFiscalEletronicaService, NotaFiscalEletronicaService>(hybridLifestyle);
            container.Register<IConciliacaoFinanceiraService, ConciliacaoFinanceiraService>(hybridLifestyle);
            container.Register<INotaFiscalConsumidorEletronicaService, NotaFiscalConsumidorEletronicaService>(hybridLifestyle);
            container.Register<IManifestacaoDestinatarioService, ManifestacaoDestinatarioService>(hybridLifestyle);
            container.Register<IManifestacaoDestinatarioCteService, ManifestacaoDestinatarioCteService>(hybridLifestyle);
            // Scoped, between hybrid registrations on both sides.
            container.Register<IImportacaoXmlAppService, ImportacaoXmlAppService>(Lifestyle.Scoped);
            container.Register<IMovimentacaoCtrcAppService, MovimentacaoCtrcAppService>(hybridLifestyle);
            container.Register<IManifestacaoDestinatarioAppService, ManifestacaoDestinatarioAppService>(hybridLifestyle);
            container.Register<IControleEntregaAppService, ControleEntregaAppService>(hybridLifestyle);
            container.Register<IFarmaciaPopularAppService, FarmaciaPopularAppService>(hybridLifestyle);
            container.Register<IConhecimentoTransporteEletronicoAppService, ConhecimentoTransporteEletronicoAppService>(hybridLifestyle);
            container.Register<IManifestoEletronicoDocumentoFiscalAppService, ManifestoEletronicoDocumentoFiscalAppService>(hybridLifestyle);
            container.Register<IRomaneioCargaAppService, RomaneioCargaAppService>(hybridLifestyle);
            container.Register<IRomaneioConhecimentoTransporteEletronicoAppService, RomaneioConhecimentoTransporteEletronicoAppService>(hybridLifestyle);
            container.Register<IDevolucaoAppService, DevolucaoAppService>(hybridLifestyle);
            container.Register<IPedidoIfoodAppService, PedidoIfoodAppService>(hybridLifestyle);
            container.Register<IParametrizaSoftAppService, ParametrizaSoftAppService>(hybridLifestyle);
            container.Register<IPedidoEcommerceAppService, PedidoEcommerceAppService>(hybridLifestyle);
            container.Register<IValePresenteAppService, ValePresenteAppService>(hybridLifestyle);
            container.Register<IValidacaoEstoqueAppService, ValidacaoEstoqueAppService>(hybridLifestyle);
            container.Register<ITransacaoAppService, TransacaoAppService>(hybridLifestyle);
            container.Register<ITicketAppService, TicketAppService>(hybridLifestyle);
            container.Register<ISenhaAppService, SenhaAppService>(hybridLifestyle);
            container.Register<IManifestacaoDestinatarioCteAppService, ManifestacaoDestinatarioCteAppService>(hybridLifestyle);
            container.Register<IStatusDavOsCadastroAppService, StatusDavOsCadastroAppService>(hybridLifestyle);
            // Report application services, all hybrid, down to IRelatorioAppService.
            container.Register<IPessoaRelatorioAppService, PessoaRelatorioAppService>(hybridLifestyle);
            container.Register<IProdutoServicoRelatorioAppService, ProdutoServicoRelatorioAppService>(hybridLifestyle);
            container.Register<IGrupoRelatorioAppService, GrupoRelatorioAppService>(hybridLifestyle);
            container.Register<IRelacaoVendedorClienteRelatorioAppService, RelacaoVendedorClienteRelatorioAppService>(hybridLifestyle);
            container.Register<IPagamentoRecebimentoRelatorioAppService, PagamentoRecebimentoRelatorioAppService>(hybridLifestyle);
            container.Register<IMovimentacaoEntradaRelatorioAppService, MovimentacaoEntradaRelatorioAppService>(hybridLifestyle);
            container.Register<IContaMovimentacaoRelatorioAppService, ContaMovimentacaoRelatorioAppService>(hybridLifestyle);
            container.Register<ICfopRelatorioAppService, CfopRelatorioAppService>(hybridLifestyle);
            container.Register<IMovimentacaoSaidaRelatorioAppService, MovimentacaoSaidaRelatorioAppService>(hybridLifestyle);
            container.Register<IMovimentacaoRelatorioAppService, MovimentacaoRelatorioAppService>(hybridLifestyle);
            container.Register<IDeliveryRelatorioAppService, DeliveryRelatorioAppService>(hybridLifestyle);
            container.Register<ITurnoRelatorioAppService, TurnoRelatorioAppService>(hybridLifestyle);
            container.Register<IPostoCombustivelRelatorioAppService, PostoCombustivelRelatorioAppService>(hybridLifestyle);
            container.Register<ITransferenciaRelatorioAppService, TransferenciaRelatorioAppService>(hybridLifestyle);
            container.Register<IOrcamentoIndustriaRelatorioAppService, OrcamentoIndustriaRelatorioAppService>(hybridLifestyle);
            container.Register<IEstoqueFisicoRelatorioAppService, EstoqueFisicoRelatorioAppService>(hybridLifestyle);
            container.Register<ICustoDiretoRelatorioAppService, CustoDiretoRelatorioAppService>(hybridLifestyle);
            container.Register<ICustoIndiretoRelatorioAppService, CustoIndiretoRelatorioAppService>(hybridLifestyle);
            container.Register<IOrdemProducaoRelatorioAppService, OrdemProducaoRelatorioAppService>(hybridLifestyle);
            container.Register<IProgramacaoIndustriaRelatorioAppService, ProgramacaoIndustriaRelatorioAppService>(hybridLifestyle);
            container.Register<IConhecimentoTransporteEletronicoRelatorioAppService, ConhecimentoTransporteEletronicoRelatorioAppService>(hybridLifestyle);
            container.Register<IManifestoEletronicoDocumentoFiscalRelatorioAppService, ManifestoEletronicoDocumentoFiscalRelatorioAppService>(hybridLifestyle);
            container.Register<IRelatorioAppService, RelatorioAppService>(hybridLifestyle);
            container.Register<IAutomacaoAppService, AutomacaoAppService>(hybridLifestyle);
            container.Register<IAlteracaoRapidaAppService, AlteracaoRapidaAppService>(hybridLifestyle);
            container.Register<IForcaVendasAppService, ForcaVendasAppService>(hybridLifestyle);
            container.Register<IColetorDadosAppService, ColetorDadosAppService>(hybridLifestyle);
            container.Register<IConversorAppService, ConversorAppService>(hybridLifestyle);
            container.Register<IMensagemAppService, MensagemAppService>(hybridLifestyle);
            container.Register<IIMendesAppService, IMendesAppService>(hybridLifestyle);
            // Cost, labour and industry-process services, Scoped through the programação line.
            container.Register<IJornadaTrabalhoAppService, JornadaTrabalhoAppService>(Lifestyle.Scoped);
            container.Register<IFeriadoAppService, FeriadoAppService>(Lifestyle.Scoped);
            container.Register<ICustoAppService, CustoAppService>(Lifestyle.Scoped);
            container.Register<IIncidenciaCustoAppService, IncidenciaCustoAppService>(Lifestyle.Scoped);
            container.Register<IEncargoSocialAppService, EncargoSocialAppService>(Lifestyle.Scoped);
            container.Register<IIncidenciaEncargoSocialAppService, IncidenciaEncargoSocialAppService>(Lifestyle.Scoped);
            container.Register<IMaoObraAppService, MaoObraAppService>(Lifestyle.Scoped);
            container.Register<ICustoIndiretoAppService, CustoIndiretoAppService>(Lifestyle.Scoped);
            container.Register<IIncidenciaCustoIndiretoAppService, IncidenciaCustoIndiretoAppService>(Lifestyle.Scoped);
            container.Register<ISimuladorCustoAppService, SimuladorCustoAppService>(Lifestyle.Scoped);
            container.Register<IFaseProducaoAppService, FaseProducaoAppService>(Lifestyle.Scoped);
            container.Register<IOrcamentoIndustriaAppService, OrcamentoIndustriaAppService>(Lifestyle.Scoped);
            container.Register<IEstoqueFisicoAppService, EstoqueFisicoAppService>(Lifestyle.Scoped);
            container.Register<IOrdemProducaoAppService, OrdemProducaoAppService>(Lifestyle.Scoped);
            container.Register<IOrdemDesmontagemAppService, OrdemDesmontagemAppService>(Lifestyle.Scoped);
            container.Register<IProgramacaoIndustriaAppService, ProgramacaoIndustriaAppService>(Lifestyle.Scoped);
            // Marketplace services return to the hybrid lifestyle.
            container.Register<IMercadoLivreAppService, MercadoLivreAppService>(hybridLifestyle);
            container.Register<IAnuncioMercadoLivreAppService, AnuncioMercadoLivreAppService>(hybridLifestyle);
            container.Register<IShopeeAppService, ShopeeAppService>(hybridLifestyle);
            container.Register<IAnuncioShopeeAppService, AnuncioShopeeAppService>(hybridLifestyle);
            container.Register<IMobileAppService, MobileAppService>(hybridLifestyle);
            container.Register<IRestauranteMobileAppService, RestauranteMobileAppService>(hybridLifestyle);
            container.Register<IMesaContaMobileAppService, MesaContaMobileAppService>(hybridLifestyle);
            // Scoped while the mobile services around it are hybrid.
            container.Register<IRegistroVendaMobileAppService, RegistroVendaMobileAppService>(Lifestyle.Scoped);
            container.Register<IUsuarioMobileAppService, UsuarioMobileAppService>(hybridLifestyle);
            container.Register<ITabelaPrecoMobileAppService, TabelaPrecoMobileAppService>(hybridLifestyle);
            container.Register<IProdutoServicoMobileAppService, ProdutoServicoMobileAppService>(hybridLifestyle);
            container.Register<IPerfilMobileAppService, PerfilMobileAppService>(hybridLifestyle);
            container.Register<IConfiguracaoMobileAppService, ConfiguracaoMobileAppService>(hybridLifestyle);
            container.Register<IPessoaMobileAppService, PessoaMobileAppService>(hybridLifestyle);
            container.Register<IGrupoMobileAppService, GrupoMobileAppService>(hybridLifestyle);
            container.Register<IKitMobileAppService, KitMobileAppService>(hybridLifestyle);
            container.Register<IEmpresaMobileAppService, EmpresaMobileAppService>(hybridLifestyle);
            container.Register<INotaFiscalConsumidorEletronicaMobileService, NotaFiscalConsumidorEletronicaMobileService>(hybridLifestyle);
            container.Register<INotaFiscalEletronicaMobileService, NotaFiscalEletronicaMobileService>(hybridLifestyle);
            container.Register<IDocumentoAuxiliarVendaMobileService, DocumentoAuxiliarVendaMobileService>(hybridLifestyle);
            container.Register<IDocumentoAuxiliarVendaOrdemServicoMobileService, DocumentoAuxiliarVendaOrdemServicoMobileService>(hybridLifestyle);
            container.Register<IOrcamentoMobileService, OrcamentoMobileService>(hybridLifestyle);
            container.Register<ICupomFiscalEletronicoMobileService, CupomFiscalEletronicoMobileService>(hybridLifestyle);
            container.Register<IEnvioEmailMobileService, EnvioEmailMobileService>(hybridLifestyle);
            container.Register<IGeradorArquivoDocumentoFiscalEletronicoMobile, GeradorArquivoDocumentoFiscalEletronicoMobile>(hybridLifestyle);
            container.Register<IRegistroVendaMobileService, RegistroVendaMobileService>(hybridLifestyle);
            // NF-e, movement, transaction, ticket, senha and conta mobile app services are Scoped;
            // the posto combustível and pedido venda ones after them are hybrid again.
            container.Register<INotaFiscalEletronicaMobileAppService, NotaFiscalEletronicaMobileAppService>(Lifestyle.Scoped);
            container.Register<IMovimentacaoMobileAppService, MovimentacaoMobileAppService>(Lifestyle.Scoped);
            container.Register<ITransacaoMobileAppService, TransacaoMobileAppService>(Lifestyle.Scoped);
            container.Register<ITicketMobileAppService, TicketMobileAppService>(Lifestyle.Scoped);
            container.Register<ISenhaMobileAppService, SenhaMobileAppService>(Lifestyle.Scoped);
            container.Register<IContaMobileAppService, ContaMobileAppService>(Lifestyle.Scoped);
            container.Register<IPostoCombustivelMobileAppService, PostoCombustivelMobileAppService>(hybridLifestyle);
            container.Register<IPedidoVendaMobileAppService, PedidoVendaMobileAppService>(hybridLifestyle);
            container.Register<IOrdemServicoMobileAppService, OrdemServicoMobileAppService>(Lifestyle.Scoped);
            container.Register<IOrcamentoMobileAppService, OrcamentoMobileAppService>(hybridLifestyle);
            container.Register<IAgendamentoMobileAppService, AgendamentoMobileAppService>(hybridLifestyle);
            container.Register<ITurnoMobileAppService, TurnoMobileAppService>(hybridLifestyle);
            container.Register<IHospedagemMobileAppService, HospedagemMobileAppService>(hybridLifestyle);
            container.Register<IConciliacaoFinanceiraAppService, ConciliacaoFinanceiraAppService>(hybridLifestyle);
            // The implementation's name, GerarBoletosDePagarMobileAppService, does not follow the
            // interface name IGerarBoletoDePagar, so searching by the interface name alone will
            // not find the class.
            container.Register<IGerarBoletoDePagar, GerarBoletosDePagarMobileAppService>(hybridLifestyle);
            // Last plain application-service registration before the domain event handler
            // collection.
            container.Register<IAuthAppService, AuthAppService>(hybridLifestyle);

            // Domain - Handlers
            container.RegisterCollection(typeof(IDomainEventHandler<>), new[]
            {
                typeof(UnidadeMedidaHandler),
                typeof(UsuarioAdministradorHandler),
                typeof(EmitenteHandler),
                typeof(ContaHandler),
                typeof(EtiquetaConfiguracaoHandler),
                typeof(FormaPagamentoHandler),
                typeof(OperacaoFiscalHandler),
                typeof(TributacaoFederalHandler),
                typeof(TributacaoEstadualHandler),
                typeof(TributacaoIbsCbsHandler),
                typeof(TributacaoMunicipalHandler),
                typeof(SequenciaMovimentacaoHandler),
                typeof(ConfiguracaoHandler),
                typeof(ConfiguracaoServidorHandler),
                typeof(ClienteConsumidorHandler),
                typeof(MovimentoContaHandler),
                typeof(NossoNumeroHandler),
                typeof(ProdutoServicoEmpresaHandler),
                typeof(PagamentoRecebimentoHandler),
                typeof(AtualizarEstoqueHandler),
                typeof(EstoqueQuantidadeHandler),
                typeof(PrecoHandler),
                typeof(GeradorArquivosHandler),
                typeof(DocumentoAuxiliarHandler),
                typeof(CupomFiscalHandler),
                typeof(ComissaoHandler),
                typeof(BoletoHandler),
                typeof(ChequeHandler),
                typeof(RegistrosPafEcfHandler),
                typeof(PessoaHandler),
                typeof(TurnoHandler),
                typeof(CupomFiscalEletronicoHandler),
                typeof(EstoqueQuantidadeCombustivelHandler),
                typeof(AtualizarAbastecimentoHandler),
                typeof(XmlMovimentacaoHandler),
                typeof(PreVendaHandler),
                typeof(AgendamentoHandler),
                typeof(IcmsStRetidoHandler),
                typeof(TransferenciaHandler),
                typeof(TipoPersonalizadoHandler),
                typeof(ComposicaoHandler),
                typeof(TransacaoPbmHandler),
                typeof(CalculoPrecoCustoHandler),
                typeof(DeliveryHandler),
                typeof(InutilizacaoHandler),
                typeof(IndustriaHandler),
                typeof(LocalizacaoHandler),
                typeof(DevolucaoHandler),
                typeof(PerfilHandler),
                typeof(ValePresenteHandler),
                typeof(ManifestacaoDestinarioHandler),
                typeof(UsuarioDigiWebHandler),
                typeof(EmitenteDigiWebHandler),
                typeof(CentroCustoDigiWebHandler),
                typeof(PlanoContaDigiWebHandler),
                typeof(ContaDigiWebHandler),
                typeof(PessoaDigiWebHandler),
                typeof(ParcelaDigiWebHandler),
                typeof(MovimentoContaDigiWebHandler),
                typeof(MovimentacaoDigiWebHandler),
                typeof(AbastecimentoDigiWebHandler),
                typeof(ObjetoDigiWebHandler),
                typeof(GestaoContratoHandler),
                typeof(DocumentosFiscaisEletronicosZenrizoContabilHandler),
                typeof(DocumentosFiscaisEletronicosZenrizoDominioHandler),
                typeof(CardapioHandler),
                typeof(PessoaMobileHandler),
                typeof(DocumentoAuxiliarOrdemServicoHandler),
                typeof(BoxHandler),
                typeof(RacaAnimalHandler),
                typeof(EspecieAnimalHandler),
                typeof(DocumentosFiscaisEletronicosScanntechHandler),
                typeof(DocumentosFiscaisEletronicosGalsazaProHandler),
                typeof(PedidoIfoodHandler),
                typeof(HospedagemHandler),
                typeof(FatorConversaoHandler),
                typeof(SenhaHandler),
                typeof(TicketHandler),
                typeof(DocumentoFiscalServicoHandler),
                typeof(ConciliacaoFinanceiraHandler),
                typeof(CodigoIdentificadorOperacaoTransporteHandler)
            });

            // Register Aplications Transmissao
            container.Register<IEnvioPafEcfAppService, EnvioPafEcfAppService>(hybridLifestyle);
            // Open generic with three type parameters, registered to itself. Any closed
            // TransmissaoArquivoFiscoService<,,> a consumer asks for is built by the container
            // when first needed, with the hybrid lifestyle. The handler collection just above
            // registers each listed type for the IDomainEventHandler<> interfaces it implements,
            // kept in the order written. Since no lifestyle is given there, those handlers use the
            // container's default transient lifestyle.
            container.Register(typeof(TransmissaoArquivoFiscoService<,,>), typeof(TransmissaoArquivoFiscoService<,,>), hybridLifestyle);
            // Two type parameters, closed on demand in the same way as the transmission service
            // above.
            container.Register(typeof(ConsultaArquivoFiscoService<,>), typeof(ConsultaArquivoFiscoService<,>), hybridLifestyle);

            container.Register<ISincronizacaoAppService, SincronizacaoAppService>(hybridLifestyle);
            // Built by a delegate because the constructor takes values the container cannot
            // supply: the DatabaseName app setting and the integer 12220. If DatabaseName is
            // missing, AppSettings returns null and that null is passed to the constructor. The
            // setting is read each time the delegate runs, which is once per operation inside WCF
            // and once for the process outside it.
            container.Register<RepositorySincronizacao>(() => new RepositorySincronizacao(ConfigurationManager.AppSettings["DatabaseName"], 12220), hybridLifestyle);

            // Register Container
            DomainEvent.Container = new SimpleInjectorEventContainer(container);
            // Published only after the last registration and after DomainEvent has its container,
            // so anything resolving through this field sees a complete registration set.
            Container = container;

            #region Config Serviços

            // First resolution on the container. SimpleInjector locks it here, so any Register
            // call moved below this line would throw. The configuration read repository is handed
            // to the static ConfiguracaoService before IniciarInstancias runs.
            ConfiguracaoService.PreencherDependencias(container.GetInstance<IConfiguracaoRepositoryRead>());
            // Runs last, with the container locked and published. Any exception escaping it aborts
            // the static constructor and leaves Bootstrapper unusable for the rest of the process.
            IniciarInstancias();

            #endregion
        }

        /// <summary>
        /// Runs first in the static constructor, before the container or any component exists, so
        /// the TraceSourceLogFactory is installed before any registration or startup step runs.
        /// </summary>
        private static void ConfigureFactories()
        {
            LoggerFactory.SetCurrent(new TraceSourceLogFactory());
        }

        private static void ConfigureMaps()
        {
            // GetCommandLineArgs includes the executable path as its first element, and each
            // argument is lowercased and tested for the substring, not for an exact flag. Example:
            // host.exe -Conversor lowercases to -conversor and selects conversion mode. An
            // executable whose path contains a folder named Conversor also matches, even with no
            // arguments at all.
            if (Environment.GetCommandLineArgs().Any(x => x.ToLower().Contains("conversor")))
            {
                // Conversion mode initialises with true and returns early, so InitProducaoServer
                // is skipped and only one mapping mode is ever set up per process.
                MongoMap.InitConversao(true);
                return;
            }

            // Every launch whose arguments do not match falls through to the production server
            // mapping.
            MongoMap.InitProducaoServer();
        }

        /// <summary>
        /// Each call resolves through the published Container field. When the static constructor
        /// runs outside a WCF operation, every hybrid service resolved here becomes the
        /// process-wide instance that later non-WCF callers also receive. The repositories handed
        /// to the singleton integration services below are resolved from that same context.
        /// </summary>
        private static void IniciarInstancias()
        {
            //Inicia relógio do servidor
            Container.GetInstance<IRelogioService>();

            // Both AdicionarCadastroInicial calls run on every start of the process. They finish
            // before the NF-e server service is built and before the PAF-ECF consultations start.
            Container.GetInstance<IUsuarioAppService>().AdicionarCadastroInicial();
            Container.GetInstance<IStatusDavOsCadastroAppService>().AdicionarCadastroInicial();

            // Resolved and discarded. The call only forces the NF-e server service to be
            // constructed now, at startup, rather than on first use. As a hybrid registration
            // resolved outside an operation, this is the instance kept for the process.
            Container.GetInstance<INFeServidorAppService>();

            //Inicia serviço de PafEcf - Importantissimo
            Container.GetInstance<IEnvioPafEcfAppService>().IniciarConsultas();

            #region Serviços

            // Setter-style injection for the singleton integration services: each receives its
            // repositories after construction through PreencherRepositorios, so until these lines
            // run those services hold none. The IMendes service needs only the server
            // configuration reader.
            Container.GetInstance<IIMendesService>().PreencherRepositorios(Container.GetInstance<IConfiguracaoServidorRepositoryRead>());

            // Eleven arguments, in the order the method's parameters expect. The generic ones are
            // closed from the open IRepositoryRead<> and IRepositoryBaseWrite<> registrations.
            // Resolved in the same context, IConfiguracaoRepositoryRead and
            // IRepositoryBaseWrite<Configuracao> here are the same instances later given to the
            // ParametrizaSoft service, so both singletons share them.
            Container.GetInstance<IIfoodService>().PreencherRepositorios(
                Container.GetInstance<IConfiguracaoServidorRepositoryRead>(),
                Container.GetInstance<IConfiguracaoRepositoryRead>(),
                Container.GetInstance<IRepositoryRead<ObservacaoRestaurante>>(),
                Container.GetInstance<IRepositoryBaseWrite<Configuracao>>(),
                Container.GetInstance<IRepositoryRead<IfoodOptionGroup>>(),
                Container.GetInstance<IRepositoryBaseWrite<IfoodOptionGroup>>(),
                Container.GetInstance<IRepositoryRead<IfoodItemEnviado>>(),
                Container.GetInstance<IRepositoryBaseWrite<IfoodItemEnviado>>(),
                Container.GetInstance<IRepositoryRead<PredefinicaoMenuRapido>>(),
                Container.GetInstance<IRepositoryRead<IfoodOptionGroupMenuRapido>>(),
                Container.GetInstance<IRepositoryBaseWrite<IfoodOptionGroupMenuRapido>>());

            // Four repositories. Two of them, the configuration reader and the Configuracao base
            // writer, are the instances already passed to the iFood service on the previous call.
            Container.GetInstance<IParametrizaSoftService>().PreencherRepositorios(
                Container.GetInstance<IConfiguracaoRepositoryRead>(),
                Container.GetInstance<IPessoaRepositoryRead>(),
                Container.GetInstance<IConfiguracaoServidorRepositoryRead>(),
                Container.GetInstance<IRepositoryBaseWrite<Configuracao>>());

            // Six arguments, including the NFC-e and NF-e domain services and the product read
            // repository. That repository comes from the factory delegate registered for
            // IProdutoServicoEmpresaRepositoryRead, so the delegate runs here if nothing resolved
            // it earlier in the same context.
            Container.GetInstance<IConsultarSituacaoService>().PreencherRepositorios(
                Container.GetInstance<IMovimentacaoRepositoryRead>(),
                Container.GetInstance<IPessoaRepositoryRead>(),
                Container.GetInstance<IProdutoServicoEmpresaRepositoryRead>(),
                Container.GetInstance<IMovimentacaoRepositoryWrite>(),
                Container.GetInstance<INotaFiscalConsumidorEletronicaService>(),
                Container.GetInstance<INotaFiscalEletronicaService>());

            #endregion
        }
    }
}
