/*
 * Prism module that receives the Unity container through its constructor and, in Initialize,
 * registers the custom-type views so that region navigation can create them by name.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.TiposPersonalizado.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.TiposPersonalizado
{
    /// <summary>
    /// OnDemand keeps Prism from initializing this module at startup.
    /// </summary>
    [Module(ModuleName = "TipoPersonalizadoModulo", OnDemand = true)]
    public class TipoPersonalizadoModulo : IModule
    {
        private readonly IUnityContainer _container;


        public TipoPersonalizadoModulo(IUnityContainer container)
        {
            _container = container;
        }


        public void Initialize()
        {
            _container.RegisterTypeForNavigation<TiposPersonalizadoView>();
            _container.RegisterTypeForNavigation<TipoPersonalizadoListaView>();
            _container.RegisterTypeForNavigation<TipoPersonalizadoFichaAdicionarView>();
        }
    }
}
