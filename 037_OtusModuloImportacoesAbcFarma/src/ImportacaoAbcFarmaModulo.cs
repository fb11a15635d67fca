/*
 * A Prism module, loaded only on demand and only after the module named NCMNBSModulo, that makes
 * the ABC Farma import screens reachable through region navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.ImportacoesAbcFarma.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.ImportacoesAbcFarma
{
    [Module(ModuleName = "ImportacaoAbcFarmaModulo", OnDemand = true)]
    [ModuleDependency("NCMNBSModulo")]
    public class ImportacaoAbcFarmaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ImportacaoAbcFarmaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Both views are registered by type with the Unity container, so navigation requests
            // can resolve them.
            _container.RegisterTypeForNavigation<ImportacoesAbcFarmaView>();
            _container.RegisterTypeForNavigation<ImportacaoAbcFarmaFichaView>();
        }
    }
}
