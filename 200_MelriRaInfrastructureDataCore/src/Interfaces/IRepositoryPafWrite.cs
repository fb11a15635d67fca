using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    /// <summary>
    /// Write repository of an aggregate whose PAF-ECF key is checked (IEntityPaf).
    /// </summary>
    public interface IRepositoryPafWrite<TEntity> : IRepositoryWrite<TEntity>, IRepositoryPafBaseWrite<TEntity>
        where TEntity : class, IEntity<ObjectId>, IEntityPaf<TEntity>
    {
    }
}
