using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    /// <summary>
    /// Write repository of a tree of codes (plans of accounts, cost centres).
    /// </summary>
    public interface IRepositoryTreeWrite<TEntity> : IRepositoryWrite<TEntity>
        where TEntity : class, IEntityTree, IEntity<ObjectId>
    {
    }
}
