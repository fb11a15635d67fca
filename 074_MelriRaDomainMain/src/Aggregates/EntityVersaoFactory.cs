/*
 * Adds a TimeSpan version to the builder chain; it is stored for subclasses and returned as T so
 * calls keep chaining.
 */
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates
{
    public abstract class EntityVersaoFactory<T> : EntityBaseFactory<T> where T : EntityVersaoFactory<T>
    {
        protected TimeSpan Versao;
        public virtual T SetarVersao(TimeSpan versao)
        {
            Versao = versao;

            return (T)this;
        }
    }
}
