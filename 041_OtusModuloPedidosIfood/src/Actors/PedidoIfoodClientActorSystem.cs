/*
 * Wraps an Akka actor system hosting one client actor and asks that actor to connect or disconnect
 * the current user. The constructor subscribes to the log-off event so that a log-off sends a
 * disconnect request. Criar builds the system and hooks its termination to Reiniciar, which
 * finalizes the old actor, calls Reload, then recreates and reconnects the actor through Iniciar.
 */
using System;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.DI.Unity;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Actor;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.PedidosIfood.Actors
{
    public class PedidoIfoodClientActorSystem : DClientActorSystemBase<IUnityContainer, UnityDependencyResolver>, IPedidoIfoodClientActorSystem
    {
        /// <summary>
        /// Subscription to the log-off event; it is disposed only in Finalizar, so log-offs keep
        /// triggering disconnects until then.
        /// </summary>
        private readonly IDisposable _dispose;

        public PedidoIfoodClientActorSystem(IUnityContainer container) : base(container)
        {
            var eventAggregator = container.Resolve<IEventPublisher>();
            _dispose = eventAggregator.GetEvent<ExecutouLogOffEvent>().Subscribe(deslogou =>
            {
                Desconectar();
            });
        }

        public void Conectar()
        {
            // With no user name, no connect request is sent, though the actor still exists.
            if (string.IsNullOrEmpty(DadosSistema.NomeUsuario))
            {
                return;
            }
            PedidoIfoodClientActor.Tell(new ConnectUserRequest());
        }

        private void Desconectar()
        {
            PedidoIfoodClientActor.Tell(new DisconnectUserRequest());
        }

        public IActorRef PedidoIfoodClientActor { get; private set; }

        public override IActorSystem Criar(string sistema)
        {
            System = ActorSystem.Create(sistema, ObterConfiguracao());
            // Termination of the system, for any reason, runs Reiniciar as a continuation, so the
            // client actor is rebuilt rather than left on a dead system.
            System.WhenTerminated.ContinueWith(Reiniciar);
            return this;
        }

        private void Reiniciar(Task task)
        {
            Finalizar(PedidoIfoodClientActor);
            Reload();
            Iniciar();
        }

        public void Iniciar()
        {
            PedidoIfoodClientActor = Criar<PedidoIfoodClientActor>();
            // Every restart through Reiniciar also reconnects, subject to the user-name check in
            // Conectar.
            Conectar();
        }

        public void Finalizar()
        {
            // The disconnect request is sent before the actor is finalized and before the log-off
            // subscription is released.
            Desconectar();
            Finalizar(PedidoIfoodClientActor);
            _dispose.Dispose();
        }
    }
}
