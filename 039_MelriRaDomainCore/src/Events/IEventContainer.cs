/*
 * Supplies DomainEvent.Raise with the handlers to call for a given event.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Core.Events
{
    public interface IEventContainer
    {
        IEnumerable<IDomainEventHandler<T>> Handlers<T>(T domainEvent) where T : IDomainEvent;

        TContainer To<TContainer>() where TContainer : class;
    }
}
