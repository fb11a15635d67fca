/*
 * Handler contract that DomainEvent.Raise invokes for the events it is given.
 */
namespace MelriRa.Domain.Core.Events
{
    public interface IDomainEventHandler<in T> where T : IDomainEvent
    {
        void Handle(T domainEvent);
    }
}
