/*
 * Prism module, loaded only on demand, that registers the freight screens for region navigation.
 * The Unity container comes in through the constructor and is kept so Initialize can use it.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.Fretes.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.Fretes
{
    [Module(ModuleName = "FreteModulo", OnDemand = true)]
    public class FreteModulo : IModule
    {
        private readonly IUnityContainer _container;

        public FreteModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            // Each view is registered under its type name, the same names that FreteListaViewModel
            // and FretesViewModel pass via typeof(...).Name.
            _container.RegisterTypeForNavigation<FretesView>();
            _container.RegisterTypeForNavigation<FreteListaView>();
            _container.RegisterTypeForNavigation<FreteFichaAdicionarView>();
            _container.RegisterTypeForNavigation<FreteFichaAtualizarView>();
        }
    }
}
