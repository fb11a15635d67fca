/*
 * Registers the system-level services that the application services receive through their
 * constructors. Mappings given a ContainerControlledLifetimeManager yield one instance per
 * container, created on the first resolve and reused after that. The other mappings get a new
 * instance per resolve. RegisterTypes must run on the same container before anything that depends
 * on these interfaces is resolved.
 */
using TalriBex.Framework.AppServices.Types;
using TalriBex.ServiceAdmG4.Services;
using TalriBex.ServiceAdmG4.Services.Interfaces;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkAdmG4
{
    public class RegisterTypeSystemService : RegisterTypeServiceBase
    {
        private readonly IUnityContainer _container;

        public RegisterTypeSystemService(IUnityContainer container)
        {
            _container = container;
        }

        public override void RegisterTypes()
        {
            // Each singleton registration gets its own new ContainerControlledLifetimeManager,
            // because the manager stores the single instance for that one mapping.
            _container.RegisterType<IPessoaService, PessoaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IEstoqueService, EstoqueService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ITributacaoFederalService, TributacaoFederalService>(new ContainerControlledLifetimeManager());
            // No manager is passed here, so every resolve of ITributacaoEstadualService creates a
            // new TributacaoEstadualService, including each resolve made while building a
            // transient app service.
            _container.RegisterType<ITributacaoEstadualService, TributacaoEstadualService>();
            _container.RegisterType<IUnidadeMedidaService, UnidadeMedidaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IGrupoService, GrupoService>();
            _container.RegisterType<ISetorService, SetorService>();
            _container.RegisterType<IKitService, KitService>();
            _container.RegisterType<IConfiguracaoService, ConfiguracaoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IObjetoService, ObjetoService>();
            _container.RegisterType<IPagamentoRecebimentoService, PagamentoRecebimentoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IPlanoContaService, PlanoContaService>();
            _container.RegisterType<ICentroCustoService, CentroCustoService>();
            _container.RegisterType<IEmitenteService, EmitenteService>();
            _container.RegisterType<ICfopService, CfopService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ISequenciaMovimentacaoService, SequenciaMovimentacaoService>();
            _container.RegisterType<IMovimentacaoService, MovimentacaoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IInicializacaoService, InicializacaoService>();
            _container.RegisterType<IFinalizacaoService, FinalizacaoService>();
        }
    }
}
