/*
 * Registers this cost module's views with the Unity container so Prism can navigate to them by
 * name. It is marked OnDemand, so it loads only when requested. The list and region view models
 * locate their add, update and list screens through these registrations.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Custos.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Custos
{
    /// <summary>
    /// OnDemand = true keeps Prism from loading this module at startup, so none of these views
    /// exist until the module is requested.
    /// </summary>
    [Module(ModuleName = "CustoModulo", OnDemand = true)]
    public class CustoModulo : IModule
    {
        private readonly IUnityContainer _container;

        /// <summary>
        /// Unity injects the application container, which Initialize then fills with view
        /// registrations.
        /// </summary>
        public CustoModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Registers each view under its type name, the same string the list and region view models
        /// pass through typeof(...).Name or nameof; renaming a view breaks navigation to it.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<CustosView>();
            _container.RegisterTypeForNavigation<CustoListaView>();
            _container.RegisterTypeForNavigation<CustoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<CustoFichaAtualizarView>();
            _container.RegisterTypeForNavigation<IncidenciaCustoListaView>();
            _container.RegisterTypeForNavigation<IncidenciaCustoFichaAdicionarView>();
            _container.RegisterTypeForNavigation<IncidenciaCustoFichaAtualizarView>();
        }
    }
}
