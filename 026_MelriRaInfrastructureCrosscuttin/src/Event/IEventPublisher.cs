using System;

namespace MelriRa.Infrastructure.Crosscutting.Event
{
    /// <summary>
    /// In-process events by type: Publish hands an event to everyone subscribed to its type.
    /// </summary>
    public interface IEventPublisher
    {
        IObservable<TEvent> GetEvent<TEvent>();

        IDisposable GetEvent<TEvent>(Action<TEvent> action);

        IObservable<TEvent> GetSubject<TEvent>();

        void Publish<TEvent>(TEvent sampleEvent);
    }
}
