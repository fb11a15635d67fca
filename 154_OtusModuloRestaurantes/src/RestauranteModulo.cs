/*
 * Registers the restaurant screens and their panel types in the Unity container when Prism
 * initializes this module. The attributes make the module load on demand, and only after the
 * product/service, delivery and person modules it depends on. Initialize makes the two views
 * available by name for region navigation. It registers one shared operating-mode service and the
 * panel classes that the restaurant view models resolve from the container.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Restaurantes.Services;
using Otus.Modulo.Restaurantes.Views;
using Otus.Modulo.Restaurantes.ViewModels.Paineis;
using Prism.Modularity;
using Prism.Unity;
using Otus.Infraestrutura.ViewModels.Restaurante;

namespace Otus.Modulo.Restaurantes
{
    [Prism.Modularity.ModuleAttribute(ModuleName = "RestauranteModulo", OnDemand = true)]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("EntregaDeliveryModulo")]
    [ModuleDependency("PessoaModulo")]
    public class RestauranteModulo : IModule
    {
        /// <summary>
        /// The container is injected by Prism, and Initialize registers into it.
        /// </summary>
        private readonly IUnityContainer _container;

        public RestauranteModulo(IUnityContainer container) { _container = container; }

        public void Initialize()
        {
            // These two views become available as navigation targets, so region navigation by view
            // name can create them.
            _container.RegisterTypeForNavigation<RestaurantesView>();
            _container.RegisterTypeForNavigation<RestauranteView>();
            // ContainerControlledLifetimeManager makes the container return the same instance on
            // every resolve, so all consumers share this service's state.
            _container.RegisterType<ModoFuncionamentoRestauranteService>(new ContainerControlledLifetimeManager());
            // These panels have no lifetime manager, so Unity builds a new instance on each
            // resolve and no panel state is shared between screens.
            _container.RegisterType<PainelInformarMesaConta>();
            _container.RegisterType<PainelGarcom>();
            _container.RegisterType<PainelEntregaRetirada>();
            _container.RegisterType<PainelIndicarMesa>();
            _container.RegisterType<PainelPessoa>();
            _container.RegisterType<PainelPesquisarUltimasMesaConta>();
            _container.RegisterType<PainelPesquisarMesaConta>();
            _container.RegisterType<PainelTransferir>();
            _container.RegisterType<PainelCardapioRetaguarda>();
            _container.RegisterType<PainelLancamentoCodigo>();
            _container.RegisterType<PainelCardapioAdicionaisRetaguarda>();
            _container.RegisterType<PainelComponentesRetaguarda>();
            _container.RegisterType<PainelMenuRapidoAdicionaisRetaguarda>();
            _container.RegisterType<PainelComponentesMenuRapidoRetaguarda>();
            _container.RegisterType<PainelMenuRapidoRetaguarda>();
        }
    }
}
