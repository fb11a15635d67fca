// Stand-in for Prism 6's Prism.Events.EventBase and SubscriptionToken (Prism.Core): the subscriber
// list of one event. As in Prism, a subscriber is held by a weak reference unless it asks to be
// kept alive, so a subscription does not keep its object from being collected.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prism.Events
{
    public abstract class EventBase
    {
        private readonly List<Assinatura> _assinaturas = new List<Assinatura>();

        protected SubscriptionToken InternalSubscribe(Delegate action, bool keepSubscriberReferenceAlive)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var assinatura = new Assinatura(action, keepSubscriberReferenceAlive, new SubscriptionToken(Unsubscribe));
            lock (_assinaturas)
            {
                _assinaturas.Add(assinatura);
            }
            return assinatura.Token;
        }

        /// <summary>The live subscribers, in subscription order; collected ones are dropped.</summary>
        protected IList<Delegate> Assinantes()
        {
            lock (_assinaturas)
            {
                _assinaturas.RemoveAll(a => a.Acao() == null);
                return _assinaturas.Select(a => a.Acao()).Where(a => a != null).ToList();
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (_assinaturas)
            {
                _assinaturas.RemoveAll(a => a.Token.Equals(token));
            }
        }

        private class Assinatura
        {
            private readonly Delegate _acaoForte;
            private readonly WeakReference _alvo;
            private readonly MethodInfo _metodo;
            private readonly Type _tipo;

            public Assinatura(Delegate acao, bool manterVivo, SubscriptionToken token)
            {
                Token = token;
                if (manterVivo || acao.Target == null)
                {
                    _acaoForte = acao;
                    return;
                }
                _alvo = new WeakReference(acao.Target);
                _metodo = acao.Method;
                _tipo = acao.GetType();
            }

            public SubscriptionToken Token { get; }

            public Delegate Acao()
            {
                if (_acaoForte != null)
                {
                    return _acaoForte;
                }
                var alvo = _alvo.Target;
                return alvo == null ? null : Delegate.CreateDelegate(_tipo, alvo, _metodo);
            }
        }
    }

    /// <summary>Names one subscription; disposing it unsubscribes.</summary>
    public class SubscriptionToken : IEquatable<SubscriptionToken>, IDisposable
    {
        private readonly Guid _id = Guid.NewGuid();
        private Action<SubscriptionToken> _cancelar;

        public SubscriptionToken(Action<SubscriptionToken> unsubscribeAction)
        {
            _cancelar = unsubscribeAction;
        }

        public bool Equals(SubscriptionToken other)
        {
            return other != null && _id == other._id;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SubscriptionToken);
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public void Dispose()
        {
            _cancelar?.Invoke(this);
            _cancelar = null;
        }
    }
}
