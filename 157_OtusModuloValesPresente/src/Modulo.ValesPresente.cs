/*
 * Registers four views with the Unity container so that Prism region navigation can resolve them
 * by name once this module is loaded.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.ValesPresente.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.ValesPresente
{
    /// <summary>
    /// Because of OnDemand, Prism loads this module only when it is requested, and it loads the
    /// three named modules first.
    /// </summary>
    [Module(ModuleName = "ValePresenteModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    [ModuleDependency("PlanoContaModulo")]
    [ModuleDependency("CentroCustoModulo")]
    public class ValePresenteModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ValePresenteModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Prism calls this when the module loads, so navigation to these views works only after
        /// this point.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<ValesPresenteView>();
            _container.RegisterTypeForNavigation<ValePresenteListaView>();
            _container.RegisterTypeForNavigation<ValePresenteFichaAdicionarView>();
            _container.RegisterTypeForNavigation<ValePresenteFichaAtualizarView>();
        }
    }
}
