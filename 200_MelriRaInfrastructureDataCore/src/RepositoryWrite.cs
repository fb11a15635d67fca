using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// Write repository of an aggregate: the base write operations over the aggregate's collection.
    /// </summary>
    public class RepositoryWrite<TEntity> : RepositoryBaseWrite<TEntity>, IRepositoryWrite<TEntity>
        where TEntity : class, IEntity<ObjectId>
    {
    }
}
