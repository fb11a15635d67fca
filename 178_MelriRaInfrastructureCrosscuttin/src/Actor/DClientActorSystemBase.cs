/*
 * Client-side actor system. It creates the ActorSystem from the base configuration and spawns
 * single actors on demand, each through a new TResolver built from the container and the system.
 * Criar must run before Criar<TActor>, Finalizar or Reload, since they all use System.
 */
using System;
using System.Runtime.CompilerServices;
using Akka.Actor;
using Akka.DI.Core;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Actor
{
    public abstract class DClientActorSystemBase<TContainer, TResolver> : DActorSystemBase<TContainer>,
        IClientActorSystem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DClientActorSystemBase(TContainer container) : base(container)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IActorSystem Criar(string sistema)
        {
            System = ActorSystem.Create(sistema, ObterConfiguracao());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IActorRef Criar<TActor>(string nome = null)
        {
            // With no name, the actor is named after its type, so Criar<PedidoActor>() gives
            // "PedidoActor". Akka rejects a second top-level actor with the same name in the same
            // system.
            if (string.IsNullOrWhiteSpace(nome)) nome = typeof(TActor).Name;

            // TResolver must have a public constructor taking (TContainer, ActorSystem).
            var resolver = Activator.CreateInstance(typeof(TResolver), new object[] { Container, System })
                as IDependencyResolver;

            return System.ActorOf(resolver?.Create(typeof(TActor)), nome);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Finalizar(IActorRef actor) => System.Stop(actor);

        /// <summary>
        /// Builds a new ActorSystem under the same name with the current Host and Porta and
        /// replaces System. Actors created earlier stay in the previous system.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reload() => Criar(System.Name);
    }
}
