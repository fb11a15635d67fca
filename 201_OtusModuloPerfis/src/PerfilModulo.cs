/*
 * Registers this module's views with the Unity container for Prism navigation. Prism loads the
 * module on demand, not at startup.
 */
#region using

using Otus.Modulo.Perfis.Views;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;

#endregion

namespace Otus.Modulo.Perfis
{
    [Module(ModuleName = "PerfilModulo", OnDemand = true)]
    public class PerfilModulo : IModule
    {
        private readonly IUnityContainer _container;


        /// <summary>
        /// The injected container is kept so that Initialize can register views against it later.
        /// </summary>
        public PerfilModulo(IUnityContainer container)
        {
            _container = container;
        }

        #region IModule Members

        /// <summary>
        ///     Notifies the module so that it can be initialized.
        /// </summary>
        public void Initialize()
        {
            // A view must be registered here before a region can navigate to it by its type name.
            _container.RegisterTypeForNavigation<PerfisView>();

            _container.RegisterTypeForNavigation<PerfilListaView>();

            _container.RegisterTypeForNavigation<PerfilFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PerfilFichaAtualizarView>();
        }

        #endregion
    }
}
