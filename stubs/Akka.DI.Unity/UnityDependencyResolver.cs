// Stand-in for Akka.DI.Unity's UnityDependencyResolver: the actors of one actor system resolved from
// the Unity container, with its registrations and lifetimes.
using System;
using Akka.Actor;
using Akka.DI.Core;
using Microsoft.Practices.Unity;

namespace Akka.DI.Unity
{
    public class UnityDependencyResolver : IDependencyResolver
    {
        private readonly IUnityContainer _container;

        /// <summary>The actor system is taken as the callers give it; the props come from the container alone.</summary>
        public UnityDependencyResolver(IUnityContainer container, ActorSystem system)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public Props Create(Type actorType)
        {
            return Props.CreateBy(new DIActorProducer(actorType, tipo => _container.Resolve(tipo)));
        }
    }
}
