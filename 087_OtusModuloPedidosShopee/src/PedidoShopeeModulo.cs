/*
 * Prism module, loaded only on demand and after the Shopee and Movimentacao modules it depends on,
 * that makes its two order views available for navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.PedidosShopee.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.PedidosShopee
{
    [Module(ModuleName = "PedidoShopeeModulo", OnDemand = true)]
    [ModuleDependency("ShopeeModulo")]
    [ModuleDependency("MovimentacaoModulo")]
    public class PedidoShopeeModulo : IModule
    {
        private readonly IUnityContainer _container;

        public PedidoShopeeModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Prism calls this when the module loads; each view is registered under its class name, so
        /// navigation requests use those names.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<PedidosShopeeView>();
            _container.RegisterTypeForNavigation<PedidoShopeeListaView>();
        }
    }
}
