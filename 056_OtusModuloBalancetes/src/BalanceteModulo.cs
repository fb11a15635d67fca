/*
 * Prism module, loaded only on demand, whose initialization registers both views for region
 * navigation under their type names; BalancetesViewModel navigates to BalanceteFichaView by that
 * same name.
 */
using Otus.Modulo.Balancetes.Views;
using Prism.Modularity;
using Prism.Regions;
using Prism.Unity;
using Microsoft.Practices.Unity;

namespace Otus.Modulo.Balancetes
{
    [Module(ModuleName = "BalanceteModulo", OnDemand = true)]
    public class BalanceteModulo : IModule
    {
        private readonly IUnityContainer _container;

        public BalanceteModulo(IUnityContainer container)
        {
            this._container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<BalancetesView>();

            _container.RegisterTypeForNavigation<BalanceteFichaView>();
        }
    }
}
