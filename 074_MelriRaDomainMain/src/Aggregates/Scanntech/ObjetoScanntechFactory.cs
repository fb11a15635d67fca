/*
 * Fluent builder base holding a synchronization flag; T is the derived builder type, so setters
 * return that type and calls can be chained.
 */
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.Scanntech
{
    public class ObjetoScanntechFactory<T> : FactoryEntityBase<T> where T : ObjetoScanntechFactory<T>
    {
        protected bool Sincronizado;

        public virtual T SetarSincronizado(bool sincronizado)
        {
            Sincronizado = sincronizado;
            // Returns the builder itself as T so a derived builder's own setters stay available in
            // the same chain.
            return (T)this;
        }
    }
}
