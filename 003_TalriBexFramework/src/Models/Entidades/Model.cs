/*
 * Abstract base that gives each entity a string Id. The Id comes from a database object's
 * ObjectId, or from a string passed in.
 */
using TalriBex.Database.Models;

namespace TalriBex.Framework.Models.Entidades
{
    public abstract class Model
    {
        protected Model()
        {
        }

        protected Model(BaseDb baseDb)
        {
            // A null baseDb leaves Id null instead of throwing.
            Id = baseDb?.ObjectId;
        }

        protected Model(string id) => SetarEntity(id);

        protected void SetarEntity(string id) => Id = id;

        public string Id { get; private set; }
    }
}
