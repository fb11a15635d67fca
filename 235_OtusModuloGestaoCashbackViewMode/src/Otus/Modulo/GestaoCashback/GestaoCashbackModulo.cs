/*
 * Prism module for cashback management, loaded on demand and only after "PessoaModulo" because of
 * the declared dependency.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.GestaoCashback.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.GestaoCashback
{
    [Module(ModuleName = "GestaoCashbackModulo", OnDemand = true)]
    [ModuleDependency("PessoaModulo")]
    public class GestaoCashbackModulo : IModule
    {
        #region Constructor

        private readonly IUnityContainer _container;

        public GestaoCashbackModulo(IUnityContainer container)
        {
            _container = container;
        }

        #endregion
        /// <summary>
        /// Registers both views in the Unity container for region navigation, so they can be
        /// requested by type name.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<GestaoCashbacksView>();
            _container.RegisterTypeForNavigation<GestaoCashbackFichaView>();
        }
    }
}
