// Stand-in for Akka.DI.Core's IDependencyResolver and DIActorProducer: the props of an actor that a
// container builds, handed to the served Akka 1.5.
using System;
using Akka.Actor;

namespace Akka.DI.Core
{
    public interface IDependencyResolver
    {
        /// <summary>Props whose actors the container builds.</summary>
        Props Create(Type actorType);
    }

    /// <summary>Builds each new instance of the actor (at start and at every restart) with the given function.</summary>
    public class DIActorProducer : IIndirectActorProducer
    {
        private readonly Func<Type, object> _criar;

        public DIActorProducer(Type actorType, Func<Type, object> criar)
        {
            ActorType = actorType ?? throw new ArgumentNullException(nameof(actorType));
            _criar = criar;
        }

        public Type ActorType { get; }

        public ActorBase Produce()
        {
            return (ActorBase)_criar(ActorType);
        }

        public void Release(ActorBase actor)
        {
        }
    }
}
