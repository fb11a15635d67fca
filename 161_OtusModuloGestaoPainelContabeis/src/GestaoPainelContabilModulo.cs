/*
 * Prism module, marked for on-demand loading, that registers the panel list view and its detail
 * view for navigation when it initializes.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Otus.Modulo.GestaoPainelContabeis.Views;

namespace Otus.Modulo.GestaoPainelContabeis
{
    [Module(ModuleName = "GestaoPainelContabilModulo", OnDemand = true)]
    public class GestaoPainelContabilModulo : IModule
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Prism supplies the Unity container when it constructs the module.
        /// </summary>
        public GestaoPainelContabilModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<GestaoPainelContabeisView>();
            _container.RegisterTypeForNavigation<GestaoPainelContabilFichaView>();
        }
    }
}
