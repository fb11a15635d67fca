/*
 * Prism module that, on Initialize, registers the three sector views with the Unity container for
 * region navigation, so other code can navigate to each one by name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Setores.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Setores
{
    [Module(ModuleName = "SetorModulo")]
    public class SetorModulo : IModule
    {
        private readonly IUnityContainer _container;

        public SetorModulo(IUnityContainer container)
        {
            _container = container;
        }

        #region Metodos IModule

        public void Initialize()
        {
            // Prism keys each registration by the view's type name, which is why other classes
            // pass typeof(...).Name.
            _container.RegisterTypeForNavigation<SetoresView>();
            _container.RegisterTypeForNavigation<SetorListaView>();
            _container.RegisterTypeForNavigation<SetorFichaAdicionarView>();
        }
        #endregion
    }
}
