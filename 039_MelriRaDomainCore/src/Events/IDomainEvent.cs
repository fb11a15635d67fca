namespace MelriRa.Domain.Core.Events
{
    /// <summary>
    /// Marks a domain event, which DomainEvent.Raise hands to the handlers of its type.
    /// </summary>
    public interface IDomainEvent
    {
    }
}
