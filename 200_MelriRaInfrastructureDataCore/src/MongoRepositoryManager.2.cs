/*
 * Manages the indexes and lifecycle of one MongoDB collection. A constructor resolves the
 * collection through Util, and every member then works on that stored collection and its database.
 * Name is read from the collection namespace, and Exists, IsCapped and Drop use it to find the
 * collection in the database. The key-name EnsureIndex and EnsureIndexes overloads all lead into
 * the overload that takes key definitions and options. IndexExists goes through IndexesExists,
 * which reads IndexNames. Exists and IndexNames block on async driver calls through Result.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Data.Core.Interfaces;


namespace MelriRa.Infrastructure.Data.Core
{
    public class MongoRepositoryManager<TEntity, TIdentifier> : IRepositoryManager<TEntity, TIdentifier>
        where TEntity : IEntity<TIdentifier>
    {
        /// <summary>
        /// Assigned once in a constructor and used by every member. Its Database handle serves the
        /// collection-level operations: listing, dropping and checking whether the collection is
        /// capped.
        /// </summary>
        private readonly IMongoCollection<TEntity> _collection;

        /// <summary>
        /// Chains to the address overload using Util's default address, so the collection name is
        /// whatever Util picks for TEntity.
        /// </summary>
        public MongoRepositoryManager()
            : this(Util<TIdentifier>.GetDefaultMongoServerAddress(12220))
        {
        }

        public MongoRepositoryManager(MongoServerAddress mongoServerAddress)
        {
            _collection = Util<TIdentifier>.GetCollectionFromMongoServerAddress<TEntity>(mongoServerAddress);
        }

        public MongoRepositoryManager(MongoServerAddress mongoServerAddress, string collectionName)
        {
            _collection = Util<TIdentifier>.GetCollectionFromMongoServerAddress<TEntity>(mongoServerAddress, collectionName);
        }

        public virtual bool Exists
        {
            get
            {
                // Filtering the listing by name yields at most the matching collection, so Exists
                // is false until the server has created the collection.
                var cursor = _collection.Database.ListCollectionsAsync(new ListCollectionsOptions() { Filter = new BsonDocument("name", Name) }).Result;
                return cursor.ToListAsync().Result.Any();
            }
        }

        public virtual string Name
        {
            get
            {
                return _collection.CollectionNamespace.CollectionName;
            }
        }

        /// <summary>
        /// Whether the collection was created capped (fixed size, oldest documents dropped first).
        /// </summary>
        public virtual bool IsCapped()
        {
            var colecao = _collection.Database.ListCollections(new ListCollectionsOptions { Filter = new BsonDocument("name", Name) }).FirstOrDefault();
            // A collection missing from the listing, or one whose listing has no "options"
            // subdocument, both lead to false below. For example, a listing with options {capped:
            // true} returns true.
            var opcoes = colecao?.GetValue("options", new BsonDocument()).AsBsonDocument;
            return opcoes != null && opcoes.GetValue("capped", false).ToBoolean();
        }

        public virtual async Task Drop()
        {
            await _collection.Database.DropCollectionAsync(Name);
        }

        public virtual async Task CreateIndex(string keyname)
        {
            await
                _collection.Indexes.CreateOneAsync(Builders<TEntity>.IndexKeys.Ascending(keyname),
                    new CreateIndexOptions { Background = true });
        }

        public virtual async Task CreateTextIndex(string keyname)
        {
            await
                _collection.Indexes.CreateOneAsync(Builders<TEntity>.IndexKeys.Text(keyname),
                    new CreateIndexOptions
                    {
                        DefaultLanguage = "portuguese",
                        Background = true
                    });
        }

        public virtual async Task CreateUniqueIndex(string keyname)
        {
            await
                _collection.Indexes.CreateOneAsync(Builders<TEntity>.IndexKeys.Ascending(keyname),
                    new CreateIndexOptions
                    {
                        Unique = true,
                        Sparse = true, // ignore docs que não possuem a propriedade
                        Background = true
                    });
        }

        public virtual async Task DropIndex(string keyname)
        {
            // The string is sent as an index name rather than a field. With MongoDB's default
            // naming, the ascending index that CreateIndex builds on field "Nome" is dropped as
            // "Nome_1".
            await _collection.Indexes.DropOneAsync(keyname);
        }

        public virtual async Task DropIndexes(IEnumerable<string> keynames)
        {
            // All drops start at once, and the returned task finishes only after every one
            // completes. A failed drop surfaces through Task.WhenAll.
            await Task.WhenAll(keynames.Select(async name =>
            {
                await DropIndex(name);
            }));
        }

        public virtual async Task DropAllIndexes()
        {
            await _collection.Indexes.DropAllAsync();
        }

        public virtual async Task EnsureIndex(string keyname)
        {
            await EnsureIndexes(new string[] { keyname });
        }

        public virtual async Task EnsureIndex(string keyname, bool descending, bool unique, bool sparse)
        {
            await EnsureIndexes(new string[] { keyname }, descending, unique, sparse);
        }

        public virtual async Task EnsureIndexes(IEnumerable<string> keynames)
        {
            await EnsureIndexes(keynames, false, false, false);
        }

        public virtual async Task EnsureIndexes(IEnumerable<string> keynames,
            bool descending, bool unique, bool sparse)
        {
            var ixk = Builders<TEntity>.IndexKeys;

            // Each name becomes its own single-field definition, so ["A","B"] creates two separate
            // indexes, not a compound one. The descending flag applies to every key.
            var keys = keynames.Select(key => descending ? ixk.Descending(key) : ixk.Ascending(key));

            await
                EnsureIndexes(keys, new CreateIndexOptions { Unique = unique, Sparse = sparse, Background = true });
        }

        /// <summary>
        /// Pesquisa composta
        /// </summary>
        /// <param name="fields">Campos</param>
        /// <param name="unique">Único</param>
        /// <returns></returns>
        public virtual async Task CreateCompoundIndex(string[] fields, bool unique = false)
        {
            // fields must hold at least one name, or fields[0] throws IndexOutOfRangeException.
            // Every key is ascending in the given order, so ["A","B"] builds {A: 1, B: 1}.
            IndexKeysDefinition<TEntity> definitions = Builders<TEntity>.IndexKeys.Ascending(fields[0]);

            for (int i = 1; i < fields.Length; i++)
                definitions = definitions.Ascending(fields[i]);

            await _collection.Indexes.CreateOneAsync(definitions, new CreateIndexOptions
            {
                Unique = unique,
                Background = true
            });
        }

        public virtual async Task EnsureIndexes(IEnumerable<IndexKeysDefinition<TEntity>> keys,
            CreateIndexOptions options)
        {
            // The same options object is used for every key, and the creations run concurrently.
            await Task.WhenAll(keys.Select(async key =>
            {
                var created = await _collection.Indexes.CreateOneAsync(key, options);
                return created;
            }));
        }

        public virtual IEnumerable<string> IndexNames()
        {
            // Index entries without a "name" field are skipped. ToArray returns a fixed snapshot
            // of the names.
            return _collection.Indexes.List().ToListAsync().Result.Where(x => x.Contains("name"))
                .Select(x => x["name"].AsString).ToArray();
        }

        public virtual bool IndexExists(string keyname)
        {
            return IndexesExists(new string[] { keyname });
        }

        public virtual bool IndexesExists(IEnumerable<string> keynames)
        {
            // The index list is fetched once, then searched for each key name.
            var nomes = IndexNames().ToList();
            // The result is true if at least one given name exists, not all of them. An empty
            // keynames gives false.
            return keynames.Any(keyname => nomes.Contains(keyname));
        }
    }
}
