using System;

namespace MelriRa.Domain.Main.Strategy
{
    public abstract class Strategy<TClass, TResult>:IStrategy<TResult>
    {
        public virtual TClass Class { get; protected set; }

        /// <summary>
        /// Throws unless a subclass overrides it, so every concrete strategy must supply its own
        /// result.
        /// </summary>
        public virtual TResult Obter()
        {
            throw new NotImplementedException();
        }
    }
}
