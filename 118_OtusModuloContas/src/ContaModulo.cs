/*
 * Prism module that loads on demand after PessoaModulo, PlanoContaModulo and CentroCustoModulo.
 * Its Initialize registers the four account views with the injected Unity container, so region
 * navigation can build them by name.
 */
namespace Otus.Modulo.Contas
{
    using Otus.Modulo.Contas.Views;

    using Microsoft.Practices.Unity;
    using Prism.Modularity;
    using Prism.Unity;

    [Module(ModuleName = "ContaModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    public class ContaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ContaModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Prism calls this when the module loads. Each view is then reachable by its type name as
        /// the navigation target.
        /// </summary>
        public void Initialize()
        {
            // NAVEGAÇÃO ENTRE VIEWS
            _container.RegisterTypeForNavigation<ContasView>();
            _container.RegisterTypeForNavigation<ContaListaView>();
            _container.RegisterTypeForNavigation<ContaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ContaFichaAtualizarView>();
        }
    }
}
