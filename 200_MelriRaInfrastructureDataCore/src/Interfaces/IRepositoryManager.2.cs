using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    /// <summary>
    /// Collection management for entities keyed by ObjectId.
    /// </summary>
    public interface IRepositoryManager<TEntity> : IRepositoryManager<TEntity, ObjectId> where TEntity : IEntity<ObjectId>
    {
    }
}
