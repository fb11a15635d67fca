/*
 * Prism module loaded on demand, only after MercadoLivreModulo and MovimentacaoModulo, that
 * registers two views for navigation in the Unity container it receives.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.PedidosMercadoLivre.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.PedidosMercadoLivre
{
    [ModuleDependency("MercadoLivreModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    [Module(ModuleName = "PedidoMercadoLivreModulo", OnDemand = true)]
    public class PedidoMercadoLivreModulo : IModule
    {
        private readonly IUnityContainer _container;

        public PedidoMercadoLivreModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its type name, the key that navigation requests use to
            // resolve it.
            _container.RegisterTypeForNavigation<PedidosMercadoLivreView>();
            _container.RegisterTypeForNavigation<PedidoMercadoLivreListaView>();
        }
    }
}
