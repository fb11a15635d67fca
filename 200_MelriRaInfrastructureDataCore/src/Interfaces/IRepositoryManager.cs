/*
 * Administrative operations on the collection behind an entity type: whether it exists, its name,
 * dropping it, and a capped check. Indexes can be created, ensured, tested and dropped by key
 * name, with descending, unique and sparse flags. One EnsureIndexes overload instead takes MongoDB
 * driver IndexKeysDefinition keys with CreateIndexOptions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IRepositoryManager<TEntity, TIdentifier> where TEntity : IEntity<TIdentifier>
    {
        bool Exists { get; }

        string Name { get; }

        Task Drop();

        bool IsCapped();

        Task CreateIndex(string keyname);

        Task CreateTextIndex(string keyname);

        Task CreateUniqueIndex(string keyname);

        Task DropIndex(string keyname);

        Task DropIndexes(IEnumerable<string> keynames);

        Task DropAllIndexes();

        Task EnsureIndex(string keyname);

        Task EnsureIndex(string keyname, bool descending, bool unique, bool sparse);

        Task EnsureIndexes(IEnumerable<string> keynames);

        Task EnsureIndexes(IEnumerable<string> keynames, bool descending, bool unique, bool sparse);

        Task EnsureIndexes(IEnumerable<IndexKeysDefinition<TEntity>> keys, CreateIndexOptions options);

        bool IndexExists(string keyname);

        bool IndexesExists(IEnumerable<string> keynames);
    }
}
