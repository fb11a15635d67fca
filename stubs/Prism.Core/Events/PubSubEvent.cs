// Stand-in for Prism 6's Prism.Events.PubSubEvent and PubSubEvent<TPayload> (Prism.Core): events
// without and with a payload, published to their subscribers on the publisher's thread.
using System;

namespace Prism.Events
{
    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action)
        {
            InternalSubscribe(action);
        }

        public virtual void Publish()
        {
            foreach (Action acao in Assinantes())
            {
                acao();
            }
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action)
        {
            InternalSubscribe(action);
        }

        public virtual void Publish(TPayload payload)
        {
            foreach (Action<TPayload> acao in Assinantes())
            {
                acao(payload);
            }
        }
    }
}
