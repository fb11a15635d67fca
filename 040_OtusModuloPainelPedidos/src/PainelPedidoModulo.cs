/*
 * Registers the order panel's two views for Prism navigation, and one shared client actor system,
 * in the Unity container handed in by the constructor. Initialize does the registration when the
 * on-demand module is loaded.
 */
using Akka.DI.Unity;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Microsoft.Practices.Unity;
using Otus.Modulo.PainelPedidos.Actors;
using Otus.Modulo.PainelPedidos.Views;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Prism.Modularity;
using Prism.Unity;

namespace Otus.Modulo.PainelPedidos
{
    [Module(ModuleName = "PainelPedidoModulo", OnDemand = true)]
    public class PainelPedidoModulo : IModule
    {
        private readonly IUnityContainer _container;

        public PainelPedidoModulo(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterTypeForNavigation<PainelPedidoView>();
            _container.RegisterTypeForNavigation<PainelPedidoPrincipalView>();
            // ContainerControlledLifetimeManager keeps one instance per container. So the factory
            // runs on the first resolve only: it resolves PainelPedidoActorSystem and calls Criar,
            // and every later resolve returns that same IClientActorSystem.
            _container.RegisterType<IClientActorSystem>(new ContainerControlledLifetimeManager(), 
                new InjectionFactory(container => container.Resolve<PainelPedidoActorSystem>().Criar("PainelPedidoClient")));
        }
    }
}
