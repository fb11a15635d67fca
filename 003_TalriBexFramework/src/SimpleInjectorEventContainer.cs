using MelriRa.Domain.Core.Events;
using MongoDB.Driver;
using SimpleInjector;
using System;
using System.Collections.Generic;

namespace TalriBex.Framework
{
    /// <summary>
    /// Container for events based on SimpleInjector IoC.
    /// </summary>
    public class SimpleInjectorEventContainer : IEventContainer
    {
        /// <summary>
        /// Handlers are looked up on each call, so handlers registered with Simple Injector before
        /// resolution are picked up without any change here.
        /// </summary>
        private readonly Container _container;

        public SimpleInjectorEventContainer(Container container)
        {
            _container = container;
        }

        /// <summary>
        /// Only the static type T selects the handlers; the domainEvent value itself is never read.
        /// An event passed through a base-typed variable gets the handlers registered for that base
        /// type.
        /// </summary>
        public IEnumerable<IDomainEventHandler<T>> Handlers<T>(T domainEvent) where T : IDomainEvent
        {
            return this._container.GetAllInstances<IDomainEventHandler<T>>();
        }

        /// <summary>
        /// Returns the underlying simple injector container as the requested type.
        /// </summary>
        /// <typeparam name="TContainer">Type to cast the container to.</typeparam>
        /// <returns>The container if it is of the requested type, otherwise null.</returns>
        public TContainer To<TContainer>() where TContainer : class
        {
            // Uses an "as" cast, so asking for a type the container does not implement returns
            // null instead of throwing.
            return this._container as TContainer;
        }
    }
}
