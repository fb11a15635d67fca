using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    /// <summary>
    /// Write repository of an aggregate: the base write operations, which RepositoryBaseWrite
    /// carries out over the aggregate's collection.
    /// </summary>
    public interface IRepositoryWrite<TEntity> : IRepositoryBaseWrite<TEntity>
        where TEntity : class, IEntity<ObjectId>
    {
    }
}
