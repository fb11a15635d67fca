/*
 * Prism module whose Initialize registers the three Box views in the Unity container for
 * navigation, so region navigation can later resolve each one by its type name.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Modulo.Boxes.Views;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Boxes
{
    /// <summary>
    /// OnDemand makes Prism load this module only when it is requested, not at startup.
    /// </summary>
    [Module(ModuleName = "BoxModulo", OnDemand = true)]
    public class BoxModulo : IModule
    {
        private readonly IUnityContainer _container;

        public BoxModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<BoxesView>();
            _container.RegisterTypeForNavigation<BoxListaView>();
            _container.RegisterTypeForNavigation<BoxFichaAdicionarView>();
        }
    }
}
