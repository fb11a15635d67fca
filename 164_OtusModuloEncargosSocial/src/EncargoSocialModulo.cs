/*
 * Registers the module's five views with the Unity container so Prism can navigate to them by
 * name. Prism builds the module, hands it the container kept in the constructor, and then calls
 * Initialize. The registrations fall into two groups: the encargo social screen and its ficha, and
 * the list, add and update screens for incidências. The view models in this module refer to these
 * views by nameof or by the same type-name string.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.EncargosSocial.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.EncargosSocial
{
    /// <summary>
    /// Because OnDemand is true, Prism loads this module only when it is requested, not when the
    /// application starts.
    /// </summary>
    [Module(ModuleName = "EncargoSocialModulo", OnDemand = true)]
    public class EncargoSocialModulo : IModule
    {
        #region Private Fields

        private readonly IUnityContainer _container;

        #endregion Private Fields

        #region Public Constructors

        public EncargoSocialModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// These registrations must run before any navigation that targets these view names, or
        /// that navigation finds no view to show.
        /// </summary>
        public void Initialize()
        {
            #region Ficha

            _container
                .RegisterTypeForNavigation<EncargosSocialView>();

            _container
                .RegisterTypeForNavigation<EncargoSocialFichaView>();

            #endregion Ficha

            #region Incidência Encargo Social

            #region Ficha

            _container
                .RegisterTypeForNavigation<IncidenciaEncargoSocialListaView>();

            _container
                .RegisterTypeForNavigation<IncidenciaEncargoSocialFichaAdicionarView>();

            _container
                .RegisterTypeForNavigation<IncidenciaEncargoSocialFichaAtualizarView>();

            #endregion Ficha

            #endregion Incidência Encargo Social
        }

        #endregion Public Methods
    }
}
