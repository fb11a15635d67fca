/*
 * Prism module that registers four views with the Unity container when it is initialized, so that
 * region navigation can create them by name. It loads only on request, after ProdutoServicoModulo.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Otus.Modulo.GruposMenuRapido.Views;

namespace Otus.Modulo.GruposMenuRapido
{
    [Module(ModuleName = "GrupoMenuRapidoModulo", OnDemand = true), ModuleDependency("ProdutoServicoModulo")]
    public class GrupoMenuRapidoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public GrupoMenuRapidoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // With no key given, each view is registered under its class name, which navigation
            // requests must use.
            _container.RegisterTypeForNavigation<GrupoMenuListaView>();
            _container.RegisterTypeForNavigation<GruposMenuView>();
            _container.RegisterTypeForNavigation<GrupoMenuFichaAdicionarView>();
            _container.RegisterTypeForNavigation<GrupoMenuFichaAtualizarView>();

        }
    }
    
}
