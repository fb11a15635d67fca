/*
 * Registers the domain services that the application services receive through their constructors,
 * in the same Unity container. Most mappings pass a ContainerControlledLifetimeManager, so the
 * container hands out one shared instance for its lifetime. The remaining four stay transient and
 * are rebuilt on each resolve. RegisterTypes must run before any dependent app service is
 * resolved.
 */
using TalriBex.Framework.AppServices.Types;
using TalriBex.ServiceRalnora.Services;
using TalriBex.ServiceRalnora.Services.Interfaces;
using Microsoft.Practices.Unity;

namespace TalriBex.FrameworkRalnora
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
            // This mapping is transient, so each new InicializacaoAppService gets its own
            // InicializacaoService.
            _container.RegisterType<IInicializacaoService, InicializacaoService>();
            // The first resolve creates the PessoaService, and every later resolve or constructor
            // injection reuses it. Any state it keeps is therefore shared by all its consumers.
            _container.RegisterType<IPessoaService, PessoaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnidadeMedidaService, UnidadeMedidaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IEstoqueService, EstoqueService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ITributacaoFederalService, TributacaoFederalService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ITributacaoEstadualService, TributacaoEstadualService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IGrupoService, GrupoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IRelacaoProdutoFornecedorService, RelacaoProdutoFornecedorService>();
            _container.RegisterType<IPlanoContaService, PlanoContaService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ICentroCustoService, CentroCustoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IPagamentoRecebimentoService, PagamentoRecebimentoService>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ISequenciaMovimentacaoService, SequenciaMovimentacaoService>();
            _container.RegisterType<IMovimentacaoService, MovimentacaoService>(new ContainerControlledLifetimeManager());
            // IEmitenteService is transient, so each EmitenteAppService built by the container
            // receives a separate EmitenteService.
            _container.RegisterType<IEmitenteService, EmitenteService>();
        }
    }
}
