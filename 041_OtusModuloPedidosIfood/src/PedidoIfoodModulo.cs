/*
 * Prism module, loaded on demand, that registers the iFood order actor client and three navigable
 * views with the Unity container when initialized. The container arrives through the constructor
 * and is used only inside Initialize.
 */
using System.Windows;
using Microsoft.Practices.Unity;
using Otus.Modulo.PedidosIfood.Actors;
using Otus.Modulo.PedidosIfood.Views;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.PedidosIfood
{
    [Module(ModuleName = "PedidoIfoodModulo", OnDemand = true)]
    public class PedidoIfoodModulo : IModule
    {
        private readonly IUnityContainer _container;

        public PedidoIfoodModulo(IUnityContainer container)
        {
            _container = container;
        }
        
        public void Initialize()
        {
            // Each resolve of the interface runs this factory, returning what Criar yields for the
            // given name.
            _container.RegisterType<IPedidoIfoodClientActorSystem>(new InjectionFactory(container => container.Resolve<PedidoIfoodClientActorSystem>().Criar("PedidoIfoodZenrizoClient")));

            _container.RegisterTypeForNavigation<PedidosIfoodView>();
            _container.RegisterTypeForNavigation<PedidoIfoodView>();
            _container.RegisterTypeForNavigation<RemapeamentoIfoodFichaView>();
        }
    }
}
