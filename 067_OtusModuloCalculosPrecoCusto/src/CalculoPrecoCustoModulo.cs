/*
 * Prism module, loaded only on demand, that registers the four price-cost views for navigation in
 * the Unity container it receives through its constructor.
 */
using Otus.Modulo.CalculosPrecoCusto.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.CalculosPrecoCusto
{
    [Module(ModuleName = "CalculoPrecoCustoModulo", OnDemand=true)]
    public class CalculoPrecoCustoModulo : IModule
    {
        private readonly Microsoft.Practices.Unity.IUnityContainer _container;

        public CalculoPrecoCustoModulo(Microsoft.Practices.Unity.IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its type name. The list view model passes those same
            // names to open its add and update forms.
            _container
                .RegisterTypeForNavigation<CalculosPrecoCustoView>()
                .RegisterTypeForNavigation<CalculoPrecoCustoListaView>()
                .RegisterTypeForNavigation<CalculoPrecoCustoFichaAdicionarView>()
                .RegisterTypeForNavigation<CalculoPrecoCustoFichaAtualizarView>();
        }
    }
}
