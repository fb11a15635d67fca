/*
 * The self-referencing constraint lets SetarSincronizado return the concrete factory type, so
 * chains keep subclass methods.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class ObjetoHunitFactory<T> : FactoryEntityBase<T> where T: ObjetoHunitFactory<T>
    {
        protected Boolean Sincronizado;

        public virtual T SetarSincronizado(Boolean sincronizado)
        {
            this.Sincronizado = sincronizado;
            return (T)this;
        }
    }
}
