/*
 * Prism module, loaded only on demand, that keeps the Unity container passed to its constructor
 * and, when Prism calls Initialize, registers the four plan-of-accounts views with it so they can
 * be reached by region navigation.
 */
using Microsoft.Practices.Unity;
using Otus.Modulo.PlanosConta.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.PlanosConta
{
    [Module(ModuleName = "PlanoContaModulo", OnDemand = true)]
    public class PlanoContaModulo : IModule
    {
        private readonly IUnityContainer _container;

        public PlanoContaModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<PlanosContaView>();
            _container.RegisterTypeForNavigation<PlanoContaListaView>();
            _container.RegisterTypeForNavigation<PlanoContaFichaAdicionarView>();
            _container.RegisterTypeForNavigation<PlanoContaFichaAtualizarView>();
        }
    }
}
