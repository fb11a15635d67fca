/*
 * Repository manager for entities keyed by ObjectId. Each constructor only passes its arguments to
 * the matching base constructor, so all behaviour comes from the base class.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core
{
    public class MongoRepositoryManager<TEntity> : MongoRepositoryManager<TEntity, ObjectId>, IRepositoryManager<TEntity>
        where TEntity : IEntity<ObjectId>
    {
        public MongoRepositoryManager()
            : base()
        {

        }

        public MongoRepositoryManager(MongoServerAddress mongoServerAddress)
            : base(mongoServerAddress)
        {

        }

        public MongoRepositoryManager(MongoServerAddress mongoServerAddress, string collectionName)
            : base(mongoServerAddress, collectionName)
        {

        }
    }
}
