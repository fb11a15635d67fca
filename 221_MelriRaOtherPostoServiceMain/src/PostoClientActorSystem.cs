/*
 * Creates the posto client actor system and restarts it whenever it terminates. This restart is
 * how the connection actor recovers after it shuts the system down on losing the server.
 */
using System.Threading.Tasks;
using Akka.Actor;
using Akka.DI.Unity;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using MelriRa.Infrastructure.Crosscutting.NetFramework.IoC;
using Microsoft.Practices.Unity;

namespace MelriRa.Other.PostoService.Main
{
    public class PostoClientActorSystem
        : DClientActorSystemBase<IUnityContainer, UnityDependencyResolver>
    {
        public PostoClientActorSystem(IUnityContainer container) : base(container)
        {
        }
        public IActorRef ConexaoClientActor { get; private set; }

        public override IActorSystem Criar(string sistema)
        {
            System = ActorSystem.Create(sistema, ObterConfiguracao());
            // The continuation runs on every termination, including the one requested by
            // ConexaoClientActor when the watched server actor dies.
            System.WhenTerminated.ContinueWith(Reiniciar);

            return this;
        }

        private void Reiniciar(Task task)
        {
            // The old actor is finalized before Reload and Iniciar run, so ConexaoClientActor ends
            // up pointing at a newly created actor.
            Finalizar(ConexaoClientActor);
            
            Reload();
            Iniciar();
        }

        public void Iniciar()
        {
            ConexaoClientActor = Criar<ConexaoClientActor>();
        }

        public void Desconectar()
        {
            // The disconnect message makes the actor dispose its event subscriptions; the actor is
            // then finalized.
            ConexaoClientActor.Tell(new DisconnectPostoRequest());
            Finalizar(ConexaoClientActor);
        }
    }
}
