using System.Collections.Generic;
using MelriRa.Domain.Core.Events;
using SimpleInjector;

namespace MelriRa.Distributed.Boot
{
    /// <summary>
    /// To not reference SimpleInjector at Domain layer, this implementation should be here in order to provide the 
    /// DomainEvent to custom handlers.
    /// </summary>
    public class SimpleInjectorEventContainer : IEventContainer
    {
        private readonly Container _container;

        public SimpleInjectorEventContainer(Container container)
        {
            _container = container;
        }

        public IEnumerable<IDomainEventHandler<T>> Handlers<T>(T domainEvent) where T : IDomainEvent
        {
            // The domainEvent argument is unused; handlers are resolved only by the generic type
            // T, not the event's runtime type.
            return _container.GetAllInstances<IDomainEventHandler<T>>();
        }

        public TContainer To<TContainer>() where TContainer : class
        {
            // Returns null rather than throwing when the container is not a TContainer, so callers
            // must null-check the result.
            return _container as TContainer;
        }
    }
}
