/*
 * Synchronization data access over one MongoDB database, treating collections as raw BsonDocuments
 * and exchanging documents as JSON strings. The database is resolved from the constructor's name
 * and port, and again before DropAll. Methods cover upserting, bulk inserting or replacing, paged
 * reads in ascending _id order, streaming to a callback, counting, dropping, and one timestamp
 * document in LastTs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core
{
    public class RepositorySincronizacao
    {
        private readonly string _dataBaseName;
        private readonly int _porta;
        private readonly FilterDefinitionBuilder<BsonDocument> _builder = Builders<BsonDocument>.Filter;

        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();


        public RepositorySincronizacao(string dataBaseName, int porta = 12220)
        {
            _dataBaseName = dataBaseName;
            _porta = porta;
            // Database is set here so every method can use it right after construction.
            PreencherDataBase();
        }

        private void PreencherDataBase()
        {
            Database = Util<BsonDocument>.GetDatabaseFromAddress(Util<BsonDocument>.GetDefaultMongoServerAddress(_porta), _dataBaseName);
        }

        public IMongoDatabase Database { get; protected set; }

        /// <summary>
        /// id must be a 24-hex ObjectId string or ObjectId.Parse throws. The matched document is
        /// replaced whole, or inserted if absent.
        /// </summary>
        public Task ReplaceOneAsync(string collectionName, string id, string data)
        {
            var collection = Database.GetCollection<BsonDocument>(collectionName);
            var document = BsonSerializer.Deserialize<BsonDocument>(data);

            return collection.ReplaceOneAsync(_builder.Eq("_id", ObjectId.Parse(id)), document, new UpdateOptions { IsUpsert = true });
        }

        public Task UpdateOneAsync(string collectionName, string id, string data)
        {
            var collection = Database.GetCollection<BsonDocument>(collectionName);
            var document = data;
            // The string converts implicitly to an update definition, so data must be JSON update
            // operators such as a $set document. There is no upsert, so a missing id changes
            // nothing.
            return collection.FindOneAndUpdateAsync(_builder.Eq("_id", ObjectId.Parse(id)), document);
        }

        /// <summary>
        /// Streams every document to action as a collection name and JSON pair, without loading the
        /// whole collection.
        /// </summary>
        public async Task GetOneByOne(string collectionName, Action<KeyValuePair<string, string>> action)
        {
            var token = _tokenSource.Token;

            using (var cursor = await Database.GetCollection<BsonDocument>(collectionName)
                        .FindAsync(FilterDefinition<BsonDocument>.Empty, null, token))
            {
                await cursor.ForEachAsync(x =>
                {
                    action(new KeyValuePair<string, string>(collectionName, x.ToJson()));
                }, token);
            }
        }

        public Task ReplaceOneAsync(string collectionName, string data)
        {
            var collection = Database.GetCollection<BsonDocument>(collectionName);
            var document = BsonSerializer.Deserialize<BsonDocument>(data);
            // The filter uses the document's own _id, so data must contain one.
            var builder = Builders<BsonDocument>.Filter.Eq("_id", document["_id"]);

            return collection.ReplaceOneAsync(builder, document, new UpdateOptions { IsUpsert = true });
        }

        public Task BulkWriteAsync(string collectionName, IEnumerable<string> data)
        {
            var collection = Database.GetCollection<BsonDocument>(collectionName);

            // Each string becomes a plain insert, so an _id already in the collection makes the
            // write fail.
            var datas = data.Select(x => BsonSerializer.Deserialize<BsonDocument>(x)).Select(z => new InsertOneModel<BsonDocument>(z));

            return collection.BulkWriteAsync(new List<WriteModel<BsonDocument>>(datas));
        }

        public void DropAll(IEnumerable<string> collectionsName)
        {
            // Re-resolves Database first, so drops go to the database for the constructor's name
            // and port.
            PreencherDataBase();
            foreach (var item in collectionsName)
            {
                Database.DropCollection(item);
            }
        }

        public void InsertMany(IDictionary<string, string> data)
        {
            foreach (var item in data)
            {
                // Empty strings are skipped; any other value must be a JSON array of documents.
                if (!item.Value.Any())
                {
                    continue;
                }

                var collection = Database.GetCollection<BsonDocument>(item.Key);
                var document = BsonSerializer.Deserialize<IEnumerable<BsonDocument>>(item.Value);

                collection.InsertMany(document);
            }
        }

        public IEnumerable<string> GetAll(string collectionName)
        {
            var collection = Database.GetCollection<BsonDocument>(collectionName);
            // MinKey marks that no page has been read yet, so the first query has no filter.
            var lastId = BsonMinKey.Value as BsonValue;
            var builder = Builders<BsonDocument>.Filter;
            var docs = new List<BsonDocument>();

            do
            {
                var query = builder.Empty;
                if (lastId != BsonMinKey.Value)
                {
                    query = builder.Gt("_id", lastId);
                }

                // Keyset paging fetches pages of 50 in _id order, each starting after the previous
                // page's last _id. Example: 120 documents load as 50, 50 and 20, then an empty
                // page ends the loop. Every page stays in memory until the method returns.
                IEnumerable<BsonDocument> getDocs = collection.Find(query)
                    .Sort(Builders<BsonDocument>.Sort.Ascending("_id"))
                    .Limit(50)
                    .ToList();

                if (!getDocs.Any())
                {
                    break;
                }

                docs.AddRange(getDocs);

                lastId = getDocs.LastOrDefault()?["_id"];
            } while (true);

            return docs.Select(x => x.ToJson());
        }

        public void IniciarLastTs()
        {
            // Any exception is caught and discarded, so a failure here never reaches the caller.
            try
            {
                var lastTs = Database.GetCollection<BsonDocument>("LastTs");

                var findLastTs = lastTs.Find(FilterDefinition<BsonDocument>.Empty).Limit(1).FirstOrDefault();

                // Local time in sortable yyyy-MM-ddTHH:mm:ss form, stored under data.
                var data = new BsonDocument { { "data", DateTime.Now.ToString("s") } };

                // Caso ainda não tenha sido criado ele grava 
                if (findLastTs == null)
                {
                    // Inserts only when the collection is empty; otherwise the first document
                    // found is replaced by its _id.
                    lastTs.InsertOne(data);
                }
                else
                {

                    var builder = Builders<BsonDocument>.Filter;

                    lastTs.ReplaceOne(builder.Eq("_id", findLastTs["_id"]), data);
                }
            }
            catch (Exception)
            {
            }
        }

        public long Count(string collectionName)
        {
            return Database.GetCollection<BsonDocument>(collectionName).Count(FilterDefinition<BsonDocument>.Empty);
        }


        public IEnumerable<string> Get(string collectionName, ObjectId? lastId, int take)
        {
            var collection = Database.GetCollection<BsonDocument>(collectionName);
            // A null lastId starts from the beginning. Passing the previous page's last _id
            // returns the next take documents in ascending _id order.
            var query = lastId == null ? FilterDefinition<BsonDocument>.Empty : Builders<BsonDocument>.Filter.Gt("_id", lastId.Value);

            var docs = collection.Find(query)
                .Sort(Builders<BsonDocument>.Sort.Ascending("_id"))
                .Limit(take)
                .ToList();

            return docs.Select(x => x.ToJson());
        }

        public Task BulkUpdateAsync(string collectionName, IEnumerable<string> data)
        {
            var collection = Database.GetCollection<BsonDocument>(collectionName);

            // Each document replaces the one with the same _id, or is inserted when none exists.
            var datas = data.Select(x => BsonSerializer.Deserialize<BsonDocument>(x)).Select(z => new ReplaceOneModel<BsonDocument>(Builders<BsonDocument>.Filter.Eq("_id", z["_id"]), z) { IsUpsert = true});

            return collection.BulkWriteAsync(new List<WriteModel<BsonDocument>>(datas));
        }

        public void Drop(string collectionName)
        {
            // Unlike DropAll, uses the current Database without re-resolving it.
            Database.DropCollection(collectionName);
        }
    }
}
