using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// Classe base para implementacoes de repositorio MongoDbRepository
    /// </summary>
    /// <typeparam name="TEntity">Entidade da base de dados</typeparam>
    /// <typeparam name="TIdentifier">Tipo do identificador da entidade (chave primária)</typeparam>
    public abstract class RepositoryMongo<TEntity, TIdentifier>
        where TEntity : class, IEntity<TIdentifier>
    {
        /// <summary>
        /// Set once by the constructors. Subclasses and the assembly use it directly for all reads
        /// and writes.
        /// </summary>
        protected internal IMongoCollection<TEntity> Collection;

        protected RepositoryMongo()
            : this(Util<TIdentifier>.GetDefaultMongoServerAddress(12220))
        {
        }

        protected RepositoryMongo(MongoServerAddress mongoServerAddress)
        {
            Collection = Util<TIdentifier>.GetCollectionFromMongoServerAddress<TEntity>(mongoServerAddress);
        }

        /// <summary>
        /// Retorna uma collection utilizada nas dependencias como JOIN
        /// </summary>
        /// <typeparam name="TForeign">Entidade estrangeira que será retornada</typeparam>
        /// <returns></returns>
        protected IMongoCollection<TForeign> GetCollection<TForeign>() where TForeign : class, IEntity<TIdentifier>
        {
            // Always resolved from the default address, whatever address this repository was built
            // with.
            return Util<TIdentifier>.GetCollectionFromMongoServerAddress<TForeign>(Util<TIdentifier>.GetDefaultMongoServerAddress(12220));
        }

        /// <summary>
        /// Retorna uma collection utilizada nas dependencias como JOIN
        /// </summary>
        /// <typeparam name="TForeign">Entidade estadeira que será retornada.</typeparam>
        /// <typeparam name="TField">Tipo do campo que será utilizado na entidade.</typeparam>
        /// <returns></returns>
        protected IMongoCollection<TForeign> GetCollection<TForeign, TField>() where TForeign : class, IEntity<TField>
        {
            // The identifier type of the foreign entity is TField, not TIdentifier, which allows
            // joins to entities keyed differently.
            return Util<TField>.GetCollectionFromMongoServerAddress<TForeign>(Util<TField>.GetDefaultMongoServerAddress(12220));
        }
    }
}
