/*
 * Generic fluent base for factories of these objects, keeping a sync flag for subclasses to read
 * when they build. The self-referencing T lets SetarSincronizado return the concrete factory type.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoDominio
{
    public class ObjetoZenrizoDominioFactory<T> : FactoryEntityBase<T> where T : ObjetoZenrizoDominioFactory<T>
    {
        protected bool Sincronizado;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T SetarSincronizado(bool sincronizado)
        {
            this.Sincronizado = sincronizado;
            // The cast succeeds only when this factory's runtime type is T.
            return (T)this;
        }
    }
}
