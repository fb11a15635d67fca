/*
 * Prism module, loaded only on demand, that registers this module's views with the Unity container
 * for region navigation once Prism calls Initialize. The container is received through the
 * constructor and kept for that call.
 */
namespace Otus.Modulo.NsCMNsBS
{
    using Views;
    using Prism.Modularity;
    using Prism.Unity;
    using Microsoft.Practices.Unity;
    using MelriRa.Infrastructure.Crosscutting.Constant;

    [Module(ModuleName = "NCMNBSModulo", OnDemand = true)]
    public class NCMNBSModulo : IModule
    {
        #region Construtor

        private readonly IUnityContainer _container;

        public NCMNBSModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region Implementação da interface IModule

        public void Initialize()
        {
            // Prism's RegisterTypeForNavigation registers each view under its type name by
            // default, which is the string the list and shell view models pass with
            // typeof(...).Name.
            _container.RegisterTypeForNavigation<NsCMNsBSView>();
            _container.RegisterTypeForNavigation<NCMNBSListaView>();
            _container.RegisterTypeForNavigation<NCMListaView>();
            _container.RegisterTypeForNavigation<NBSListaView>();
            _container.RegisterTypeForNavigation<NCMNBSFichaAtualizarView>();
        }

        #endregion
    }
}
