/*
 * Prism module, loaded only on demand rather than at startup, that registers the two delivery
 * screens in the injected Unity container for navigation after the seven modules named below are
 * loaded.
 */
namespace Otus.Modulo.Deliveries
{
    using Infraestrutura;

    using Otus.Modulo.Deliveries.Views;

    using Microsoft.Practices.ObjectBuilder2;
    using Microsoft.Practices.Unity;

    using Prism.Modularity;
    using Prism.Unity;


    /// <summary>
    /// Prism matches these names to other modules and initializes each of them before this one.
    /// </summary>
    [ModuleDependency("FreteModulo")]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("ProdutoServicoModulo")]
    [ModuleDependency("EntregaDeliveryModulo")]
    [ModuleDependency("CentroCustoModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    [Module(ModuleName = nameof(DeliveryModulo), OnDemand = true)]
    public class DeliveryModulo : IModule
    {
        private readonly IUnityContainer _container;

        public DeliveryModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Registering for navigation lets requests by view name resolve these views; Prism
            // calls Initialize after constructing the module.
            _container.RegisterTypeForNavigation<DeliveryFichaPrincipalView>();
            _container.RegisterTypeForNavigation<DeliveryView>();
        }
    }
}
