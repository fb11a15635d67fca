using System;

namespace MelriRa.Domain.Main.Strategy
{
    public abstract class Strategy<TClass, TResult>:IStrategy<TResult>
    {
        protected Strategy()
        {
        }

        /// <summary>
        /// A processor hands the same object to every strategy it holds; Class keeps it only when
        /// it is a TClass, and stays at its default otherwise, which Instanciar reads as "this case
        /// does not apply".
        /// </summary>
        protected Strategy(object @class)
        {
            if (@class is TClass classe)
                Class = classe;
        }

        public virtual TClass Class { get; protected set; }

        /// <summary>
        /// The strategy itself, ready for Obter, when it holds its object; null when it holds none,
        /// so the processor skips it. Subclasses also return null when their case does not apply.
        /// </summary>
        public virtual IStrategy<TResult> Instanciar()
        {
            return Class == null ? null : this;
        }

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
