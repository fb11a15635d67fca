// Stand-in for Prism 6's Prism.Interactivity.InteractionRequest namespace (Prism.Wpf): a view model
// raises a request (a notification or a confirmation) and the view, through a handler of Raised,
// answers it and calls back.
using System;

namespace Prism.Interactivity.InteractionRequest
{
    public interface INotification
    {
        string Title { get; set; }

        object Content { get; set; }
    }

    public class Notification : INotification
    {
        public string Title { get; set; }

        public object Content { get; set; }
    }

    public class Confirmation : Notification
    {
        public bool Confirmed { get; set; }
    }

    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(INotification context, Action callback)
        {
            Context = context;
            Callback = callback;
        }

        public INotification Context { get; }

        /// <summary>Called by the handler once it has answered the request.</summary>
        public Action Callback { get; }
    }

    public class InteractionRequest<T> where T : INotification
    {
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        /// <summary>Asks the handlers of Raised; the callback gets the context when one of them answers.</summary>
        public void Raise(T context, Action<T> callback)
        {
            Raised?.Invoke(this, new InteractionRequestedEventArgs(context, () => callback?.Invoke(context)));
        }
    }
}
