/*
 * Adds an active flag to the builder chain; like the other setters, it returns the concrete
 * builder T.
 */
using MongoDB.Bson;


namespace MelriRa.Domain.Main.Aggregates
{
    public abstract class FactoryEntityBase<T> : EntityVersaoFactory<T> where T : FactoryEntityBase<T>
    {
        protected bool Ativo;

        public virtual T SetarAtivo(bool ativo)
        {
            Ativo = ativo;

            return (T)this;
        }

    }
}
