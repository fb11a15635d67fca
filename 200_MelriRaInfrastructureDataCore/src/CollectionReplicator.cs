/*
 * Replays MongoDB oplog operations for one source database and collection onto another Mongo
 * collection or a set of Akka message receivers. From narrows the shared OpLogTail stream to that
 * namespace. Each To call adds its own subscription, so chaining several To calls sends the same
 * operations to several targets. Written documents are stamped with the source id so a reverse
 * replicator can skip them. Processed operations record their oplog timestamp in one document of
 * the tail's last-timestamp collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using Akka.Actor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core
{
    public class CollectionReplicator
    {
        /// <summary>
        /// Stamped into written documents as __sourceid__; From rejects null or empty values.
        /// </summary>
        private readonly string _sourceId;
        private readonly IObservable<MongoOperation> _source;
        private readonly IMongoCollection<BsonDocument> _collectionLastTs;
        /// <summary>
        /// _id of the single document in _collectionLastTs that holds the last processed oplog
        /// timestamp.
        /// </summary>
        private readonly ObjectId _globalTsId;

        private CollectionReplicator(string sourceId, IObservable<MongoOperation> source,
            IMongoCollection<BsonDocument> collectionLastTs, ObjectId globalTsId)

        {
            _sourceId = sourceId;
            _source = source;
            _collectionLastTs = collectionLastTs;
            _globalTsId = globalTsId;
        }

        public static CollectionReplicator From(string sourceId, OpLogTail tail, string sourceDatabaseName,
            string sourceCollectionName)
        {
            if (string.IsNullOrEmpty(sourceId))
            {
                throw new SourceIdIsNullOrEmptyException();
            }

            if (tail == null)
            {
                throw new OpLogTailIsNullException();
            }

            return new CollectionReplicator(sourceId,
                tail.Where(o =>
                    o.DatabaseAffected == sourceDatabaseName && o.CollectionAffected == sourceCollectionName),
                tail.CollectionLastTs,
                tail.GlobalTsId);
        }

        public CollectionReplicator To(IMongoCollection<BsonDocument> target, string targetId = null)
        {
            if (target == null)
            {
                return this;
            }

            var builder = Builders<BsonDocument>.Filter;

            _source.Subscribe(o =>
            {
                if (o.OperationType == Operations.Insert || o.OperationType == Operations.Update)
                {
                    // Inserts carry the new document's _id in o, while updates carry the matched
                    // _id in o2.
                    var id = o.OperationType == Operations.Insert
                        ? o.Data["_id"]
                        : o.Source["o2"]["_id"];
                    var document = o.Data.DeepClone().AsBsonDocument;

                    // Ignora a sincronização caso o id do produto esteja igual ao id 
                    if (targetId != null && document.Contains("__sourceid__") &&
                        document["__sourceid__"].ToString() == targetId)
                    {
                        // Example: replicator A→B has source id "A", so a document it wrote into B
                        // carries __sourceid__ "A". A B→A replicator with targetId "A" drops it
                        // here instead of echoing it back. Returning also skips UpdateLastTs for
                        // this operation.
                        return;
                    }

                    document["__sourceid__"] = _sourceId;

                    target.ReplaceOne(builder.Eq("_id", id), document, new UpdateOptions { IsUpsert = true });
                }
                else if (o.OperationType == Operations.Delete)
                {
                    target.DeleteOne(builder.Eq("_id", o.Source["o2"]["_id"]));
                }

                // Also runs for deletes and unsupported types, so the saved timestamp moves past
                // every operation not skipped above.
                UpdateLastTs(o.Source);
            });

            return this;
        }

        /// <summary>
        /// Sends inserts and updates as OpLogInsertRequest messages to each receiver, with actor as
        /// sender. Deletes and other types are not sent and only affect the timestamp. Passing
        /// false for updateLastTs leaves the saved timestamp untouched.
        /// </summary>
        public CollectionReplicator To(IEnumerable<ICanTell> target, IActorRef actor, string targetId = null, bool updateLastTs = true)
        {
            if (target == null)
            {
                return this;
            }

            _source.Subscribe(o =>
            {
                if (o.OperationType == Operations.Insert || o.OperationType == Operations.Update)
                {
                    var id = o.OperationType == Operations.Insert
                        ? o.Data["_id"]
                        : o.Source["o2"]["_id"];
                    var document = o.Data.DeepClone().AsBsonDocument;

                    // Ignora a sincronização caso o id do produto esteja igual ao id 
                    if (targetId != null && document.Contains("__sourceid__") &&
                        document["__sourceid__"].ToString() == targetId)
                    {
                        return;
                    }

                    // Only a full document is stamped; an update body holding $set operators is
                    // sent unchanged.
                    if (!document.Contains("$set"))
                    {
                        // apenas um documento 
                        document["__sourceid__"] = _sourceId;
                    }

                    foreach (var canTell in target)
                    {
                        canTell.Tell(new OpLogInsertRequest(id.ToString(), o.CollectionAffected, document.ToJson()), actor);

                        if (o.CollectionAffected.Equals("ProdutosServicos"))
                        {
                            // Logged only for the ProdutosServicos collection; a null result from
                            // To<IActorRef>() logs an empty name.
                            GravarLog(string.Format("Enviou produto para o client {0}", canTell.To<IActorRef>()?.Path.Name));
                        }
                    }
                }

                if (updateLastTs)
                {
                    UpdateLastTs(o.Source);
                }
            });

            return this;
        }

        /// <summary>
        /// Appends one line to LogSincronizador.txt in the application base directory, but only if
        /// the file already exists, so creating it turns logging on.
        /// </summary>
        public void GravarLog(string informacao)
        {

            var caminhoNomeArquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogSincronizador.txt");

            if (!File.Exists(caminhoNomeArquivo))
            {
                return;
            }

            using (var streamWriter = new StreamWriter(caminhoNomeArquivo, true))
            {
                streamWriter.WriteLine(informacao);
                streamWriter.Close();
            }
        }

        /// <summary>
        /// Upserts the timestamp document keyed by _globalTsId, overwriting ts with the given
        /// entry's ts; the first call creates it. Replicators built from the same tail share this
        /// document.
        /// </summary>
        private void UpdateLastTs(BsonDocument source)
        {
            _collectionLastTs.ReplaceOne(
                Builders<BsonDocument>.Filter.Eq("_id", _globalTsId),
                new BsonDocument()
                    .Add("_id", _globalTsId)
                    .Add("ts", source["ts"]),
                new UpdateOptions { IsUpsert = true });
        }
    }
}
