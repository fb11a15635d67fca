/*
 * Base of a self-typed fluent builder: each setter stores an ObjectId for subclasses and returns
 * this cast to T, so calls chain.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates
{
    public abstract class EntityBaseFactory<T> where T : EntityBaseFactory<T>
    {
        protected ObjectId Id;

        public virtual T SetarId(ObjectId id)
        {
            Id = id;

            return (T)this;
        }


        public virtual T SetarId(string id)
        {
            // A string that fails to parse throws nothing, and the chain carries on.
            ObjectId.TryParse(id, out Id);

            return (T)this;
        }

    }
}
