// Stand-in for Akka.DI.SimpleInjector's SimpleInjectorDependencyResolver: the actors of one actor
// system resolved from the SimpleInjector container.
using System;
using Akka.Actor;
using Akka.DI.Core;
using SimpleInjector;

namespace Akka.DI.SimpleInjector
{
    public class SimpleInjectorDependencyResolver : IDependencyResolver
    {
        private readonly Container _container;

        /// <summary>The actor system is taken as the callers give it; the props come from the container alone.</summary>
        public SimpleInjectorDependencyResolver(Container container, ActorSystem system)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public Props Create(Type actorType)
        {
            return Props.CreateBy(new DIActorProducer(actorType, _container.GetInstance));
        }
    }
}
