/*
 * Hosts the order panel's actor system and keeps one restaurant client actor in it. Criar builds
 * the system and hooks a restart onto its termination. Iniciar spawns the client actor, and
 * Finalizar messages it and then releases it.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Microsoft.Practices.Unity;
using Akka.Actor;
using Akka.DI.Unity;
using System.Threading.Tasks;

namespace Otus.Modulo.PainelPedidos.Actors
{
    public class PainelPedidoActorSystem : DClientActorSystemBase<IUnityContainer, UnityDependencyResolver>
    {
        public PainelPedidoActorSystem(IUnityContainer container) : base(container)
        {
        }

        public IActorRef RestauranteClientActor { get; private set; }

        public override IActorSystem Criar(string sistema)
        {
            System = ActorSystem.Create(sistema, ObterConfiguracao());

            // Once the system has terminated, Reiniciar releases the old client reference, calls
            // Reload and spawns a new client through Iniciar, in that order.
            System.WhenTerminated.ContinueWith(Reiniciar);

            return this;
        }

        private void Reiniciar(Task task)
        {
            Finalizar(RestauranteClientActor);

            Reload();

            Iniciar();
        }

        public void Iniciar()
        {
            RestauranteClientActor = Criar<RestauranteClientActor>();
        }

        public void Finalizar()
        {
            // The string reaches the client's Receive<string> handler only while it is in the
            // Conectado state.
            RestauranteClientActor.Tell("Finalizar");
            Finalizar(RestauranteClientActor);
        }
    }
}
