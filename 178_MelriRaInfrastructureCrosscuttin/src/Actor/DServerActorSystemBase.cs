/*
 * Server-side actor system. After the ActorSystem is created, CriarAtores spawns one actor per
 * type in ActorTypes, named after the type, and records each one in _actors. ServicoIniciado is
 * true while that list holds any actor. Finalizar disposes what it can, stops every recorded actor
 * and empties the list, so the flag returns to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Akka.Actor;
using Akka.DI.Core;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Actor
{
    public abstract class DServerActorSystemBase<TContainer, TResolver> : DActorSystemBase<TContainer>,
        IServerActorSystem
    {
        /// <summary>
        /// Only actors created by CriarAtores are recorded here, and Finalizar clears the list.
        /// </summary>
        protected readonly IList<IActorRef> _actors;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DServerActorSystemBase(TContainer container) : base(container)
        {
            _actors = new List<IActorRef>();
        }

        public bool ServicoIniciado { [MethodImpl(MethodImplOptions.NoInlining)] get
        {
            return _actors.Any();
        } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IActorSystem Criar(string sistema)
        {
            System = ActorSystem.Create(sistema, ObterConfiguracao());
            return this;
        }

        protected abstract IEnumerable<Type> ActorTypes { get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void CriarAtores()
        {
            var resolver = Activator.CreateInstance(typeof(TResolver), new object[] { Container, System })
                as IDependencyResolver;
            // If TResolver does not implement IDependencyResolver, the cast gives null and no
            // actors are created, leaving ServicoIniciado false.
            if (resolver == null) return;
            // Each actor takes its type's simple Name, so calling CriarAtores again before
            // Finalizar reuses the same actor names in the same system.
            foreach (var type in ActorTypes) _actors.Add(System.ActorOf(resolver.Create(type), type.Name));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reload() => Criar(System.Name);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Finalizar()
        {
            foreach (var actor in _actors)
            {
                // Each reference is checked for IDisposable before it is stopped. Stop is
                // asynchronous, so the actor may still be running when this method returns.
                if (actor is IDisposable disposable) disposable.Dispose();

                System.Stop(actor);
            }

            _actors.Clear();
        }
    }
}
