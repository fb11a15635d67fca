/*
 * Gives application services a place to keep event subscriptions. AdicionarEvento queues the
 * handle returned by the publisher's GetEvent, and Dispose dequeues and disposes each handle
 * before discarding the queue.
 */
using MelriRa.Infrastructure.Crosscutting.Event;
using System;
using System.Collections.Concurrent;
using System.Linq;


namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public abstract class BaseAppService : IDisposable
    {
        private ConcurrentQueue<IDisposable> _compositeDisposable = new ConcurrentQueue<IDisposable>();
        protected void AdicionarEvento<TEvent>(IEventPublisher eventPublisher, Action<TEvent> action)
        {
            _compositeDisposable.Enqueue(eventPublisher.GetEvent(action));
        }
        public virtual void Dispose()
        {
            while (_compositeDisposable.Any())
            {
                IDisposable item;
                _compositeDisposable.TryDequeue(out item);
                item.Dispose();
            }
            // The queue is null from here on, so AdicionarEvento and Dispose must not be called
            // again.
            _compositeDisposable = null;
        }
    }
}
