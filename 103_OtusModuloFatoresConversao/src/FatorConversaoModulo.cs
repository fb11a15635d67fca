/*
 * Registers the module's four views for navigation in the Unity container when Prism calls
 * Initialize; the attribute marks the module as loaded on demand. Registration uses each view's
 * type name, which other view models pass through nameof to navigate.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.FatoresConversao.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;

namespace Otus.Modulo.FatoresConversao
{
    [Module(ModuleName = nameof(FatorConversaoModulo), OnDemand = true)]
    public class FatorConversaoModulo : IModule
    {
        /// <summary>
        /// Injected container; nothing is registered until Prism calls Initialize.
        /// </summary>
        private readonly IUnityContainer _container;

        public FatorConversaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<FatoresConversaoView>();
            _container.RegisterTypeForNavigation<FatorConversaoListaView>();
            _container.RegisterTypeForNavigation<FatorConversaoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<FatorConversaoFichaAtualizarView>();
        }
    }
}
