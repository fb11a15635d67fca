// Stand-in for Prism 6's Prism.Events.EventBase (Prism.Core): the subscriber list of one event. As in
// Prism, a subscriber is held by a weak reference, so a subscription does not keep its object from
// being collected; a collected subscriber is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prism.Events
{
    public abstract class EventBase
    {
        private readonly List<Assinatura> _assinaturas = new List<Assinatura>();

        protected void InternalSubscribe(Delegate action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            lock (_assinaturas)
            {
                _assinaturas.Add(new Assinatura(action));
            }
        }

        /// <summary>The live subscribers, in subscription order.</summary>
        protected IList<Delegate> Assinantes()
        {
            lock (_assinaturas)
            {
                _assinaturas.RemoveAll(a => a.Acao() == null);
                return _assinaturas.Select(a => a.Acao()).Where(a => a != null).ToList();
            }
        }

        private class Assinatura
        {
            private readonly Delegate _acaoEstatica;
            private readonly WeakReference _alvo;
            private readonly MethodInfo _metodo;
            private readonly Type _tipo;

            public Assinatura(Delegate acao)
            {
                if (acao.Target == null)
                {
                    _acaoEstatica = acao;
                    return;
                }
                _alvo = new WeakReference(acao.Target);
                _metodo = acao.Method;
                _tipo = acao.GetType();
            }

            public Delegate Acao()
            {
                if (_acaoEstatica != null)
                {
                    return _acaoEstatica;
                }
                var alvo = _alvo.Target;
                return alvo == null ? null : Delegate.CreateDelegate(_tipo, alvo, _metodo);
            }
        }
    }
}
