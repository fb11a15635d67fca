using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// Write repository of an aggregate that carries a PAF-ECF key; the key is checked on every
    /// write as in RepositoryPafBaseWrite.
    /// </summary>
    public class RepositoryPafWrite<TEntity> : RepositoryPafBaseWrite<TEntity>, IRepositoryPafWrite<TEntity>
        where TEntity : class, IEntity<ObjectId>, IEntityPaf<TEntity>
    {
    }
}
