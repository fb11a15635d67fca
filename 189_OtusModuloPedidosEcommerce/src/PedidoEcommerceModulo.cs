/*
 * Prism module, loaded only on demand and after MovimentacaoModulo, that registers both e-commerce
 * order views with the Unity container so they can be navigated to.
 */
using MelriRa.Infrastructure.Crosscutting.Style.Services.Paint;
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using System.Windows;
using Otus.Modulo.PedidosEcommerce.Views;

namespace Otus.Modulo.PedidosEcommerce
{
    [Module(ModuleName = "PedidoEcommerceModulo", OnDemand = true)]
    [ModuleDependency("MovimentacaoModulo")]
    public class PedidoEcommerceModulo : IModule
    {

        private readonly IUnityContainer _container;

        public PedidoEcommerceModulo(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Prism calls this when it loads the module, using the container that Unity injected
        /// through the constructor.
        /// </summary>
        public void Initialize()
        {
            _container.RegisterTypeForNavigation<PedidosEcommerceView>();

            _container.RegisterTypeForNavigation<PedidoEcommerceListaView>();
        }
    }
}
