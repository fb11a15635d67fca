/*
 * Prism module, loaded only on demand, that registers the DF-e configuration views with the Unity
 * container for region navigation under their type names.
 */
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using Microsoft.Practices.Unity;
using Otus.Modulo.ConfiguracoesDFe.Views;

namespace Otus.Modulo.ConfiguracoesDFe
{
    [Module(ModuleName = "ConfiguracaoDFeModulo", OnDemand = true)]
    public class ConfiguracaoDFeModulo : IModule
    {
        private readonly IUnityContainer _container;

        public ConfiguracaoDFeModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<ConfiguracoesDFeView>();

            // This type name is the key ConfiguracoesDFeViewModel passes when it navigates its
            // region.
            _container.RegisterTypeForNavigation<ConfiguracaoDFeFichaView>();
        }
    }
}
