using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    /// <summary>
    /// Base write repository of an entity whose PAF-ECF key is checked (IEntityPaf).
    /// </summary>
    public interface IRepositoryPafBaseWrite<TEntity> : IRepositoryBaseWrite<TEntity>
        where TEntity : class, IEntity<ObjectId>, IEntityPaf<TEntity>
    {
    }
}
