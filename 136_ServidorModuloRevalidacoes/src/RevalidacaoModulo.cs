/*
 * Prism module, loaded only on demand, whose initialization registers RevalidacaoFichaView with
 * the injected Unity container so that it can be reached by navigation.
 */
using Microsoft.Practices.Unity;
using Prism.Modularity;
using Prism.Unity;
using Servidor.Modulo.Revalidacoes.Views;

namespace Servidor.Modulo.Revalidacoes
{
    [Module(ModuleName = "RevalidacaoModulo", OnDemand = true)]
    public class RevalidacaoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public RevalidacaoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<RevalidacaoFichaView>();
        }
    }
}
