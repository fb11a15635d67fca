/*
 * Prism module, loaded only on demand rather than at startup, that registers the labour screen's
 * two views with the Unity container so region navigation can resolve them.
 */
namespace Otus.Modulo.MaosObra
{
    #region NAMESPACES

    using Microsoft.Practices.Unity;

    using Prism.Modularity;
    using Prism.Unity;

    using Views;

    #endregion

    [Module(ModuleName = "MaoObraModulo", OnDemand = true)]
    public class MaoObraModulo : IModule
    {
        private readonly IUnityContainer _container;

        public MaoObraModulo(IUnityContainer container)
        {
            _container = container;
        }

        #region IModule IMPLEMENTATION

        public void Initialize()
        {
            // Each view is registered under its type name, the same name MaosObraViewModel passes
            // as nameof(Views.MaoObraFichaView).
            _container.RegisterTypeForNavigation<MaosObraView>();
            _container.RegisterTypeForNavigation<MaoObraFichaView>();
        }

        #endregion IModule IMPLEMENTATION
    }
}
