/*
 * Streams MongoDB oplog entries to Rx observers. OpLog.LoadFrom finds the oplog collection and a
 * per-database checkpoint collection in the client's local database, and Tail creates an OpLogTail
 * over them. OpLogTail.Run reads a saved timestamp. It then follows the oplog on a background task
 * with a tailable cursor, pushing each entry whose operation type matches the monitored flags into
 * a shared Subject. RunBetween replays a fixed time range into the same Subject. Subscribe before
 * running; Dispose stops the loops and completes observers.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core
{
    public sealed class OpLog
    {
        private readonly IMongoCollection<BsonDocument> _collection;
        private readonly IMongoCollection<BsonDocument> _collectionLastTs;

        private OpLog(IMongoCollection<BsonDocument> collection, IMongoCollection<BsonDocument> collectionLastTs)
        {
            _collection = collection;
            _collectionLastTs = collectionLastTs;
        }

        public OpLogTail Tail(Operations monitoredOperations)
        {
            return new OpLogTail(_collection, _collectionLastTs, monitoredOperations);
        }

        public OpLogTail Tail(Operations monitoredOperations, DateTime checkpointInUniversalTime)
        {
            return new OpLogTail(_collection, _collectionLastTs, monitoredOperations, checkpointInUniversalTime);
        }

        private static IMongoDatabase LocalDatabaseFrom(IMongoClient client)
        {
            var local = client.GetDatabase("local");
            if (local == null)
                throw new LocalDatabaseNotFoundException();

            return local;
        }

        private static string OpLogCollectionNameFrom(IMongoDatabase database)
        {
            // Takes the first of the two names the collection list contains. Master-slave servers
            // use oplog.$main and replica set members use oplog.rs. If neither exists, as on a
            // standalone server, loading fails.
            var name = database.GetCollectionNames().FirstOrDefault(n => n == "oplog.$main" || n == "oplog.rs");
            if (name == null)
                throw new OpLogCollectionNotFoundException();

            return name;
        }

        public static OpLog LoadFrom(IMongoDatabase database)
        {
            if (database == null)
                throw new MongoClientIsNullException();

            // The database argument is used only for its client and its name, because the oplog
            // itself lives in the server's local database.
            IMongoDatabase localDatabase = LocalDatabaseFrom(database.Client);
            string collectionName = OpLogCollectionNameFrom(localDatabase);
            var oplog = localDatabase.GetCollection<BsonDocument>(collectionName);
            // The checkpoint collection is named after the caller's database, so a database called
            // shop keeps its checkpoint in local.shop.lastTs.
            var collectionLastTs = localDatabase.GetCollection<BsonDocument>($"{database.DatabaseNamespace.DatabaseName}.lastTs");

            return new OpLog(oplog, collectionLastTs);
        }
    }

    public sealed class OpLogTail : IObservable<MongoOperation>, IDisposable
    {
        private readonly IMongoCollection<BsonDocument> _oplog;
        private readonly IMongoCollection<BsonDocument> _collectionLastTs;
        private readonly Operations _monitoredOperations;
        private BsonValue _lastTs;
        private readonly CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private readonly object _lockObject = new object();

        private readonly Subject<MongoOperation> _subject = new Subject<MongoOperation>();

        internal OpLogTail(IMongoCollection<BsonDocument> oplog, IMongoCollection<BsonDocument> collectionLastTs, Operations monitoredOperations)
        {
            _oplog = oplog;
            _collectionLastTs = collectionLastTs;
            _monitoredOperations = monitoredOperations;

            // MinKey sorts below every BSON value, so the first Gte query matches the oldest oplog
            // entry still present.
            _lastTs = BsonMinKey.Value;
        }

        internal OpLogTail(IMongoCollection<BsonDocument> oplog, IMongoCollection<BsonDocument> collectionLastTs, Operations monitoredOperations, DateTime checkpointInUniversalTime)
        {
            _oplog = oplog;
            _collectionLastTs = collectionLastTs;
            _monitoredOperations = monitoredOperations;

            // Converts to whole seconds since the Unix epoch, truncated to int. The DateTime is
            // used as given, so it must already be UTC. Example: 1970-01-01 00:01:40.7 gives 100,
            // and increment 0 makes the Gte filter include every entry in that second.
            var timestamp = (int)(checkpointInUniversalTime.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
            _lastTs = new BsonTimestamp(timestamp, 0);
        }

        /// <summary>
        /// The Subject is hot: an observer gets only the entries pushed after it subscribes, and
        /// Run's loop reads nothing while there are no observers.
        /// </summary>
        public IDisposable Subscribe(IObserver<MongoOperation> observer)
        {
            return _subject.Subscribe(observer);
        }

        public IDisposable Subscribe(Action<MongoOperation> onNext)
        {
            return _subject.Subscribe(onNext);
        }

        public bool IsRunning { get; private set; }
        public IMongoCollection<BsonDocument> CollectionLastTs => _collectionLastTs;
        /// <summary>
        /// Fixed _id of the single checkpoint document that Run reads from CollectionLastTs.
        /// </summary>
        public ObjectId GlobalTsId => ObjectId.Parse("5a17fdffc6d05a51fe7eda79");

        public void Run()
        {
            // The lock guards only the flag, so a second or concurrent Run returns at once instead
            // of starting another tailing task.
            lock (_lockObject)
            {
                if (IsRunning)
                    return;

                IsRunning = true;
            }

            // Pesquisa por dados do _timestamp de execuçao anterior
            var timestamps = _collectionLastTs
                .FindSync(Builders<BsonDocument>.Filter.Eq("_id", GlobalTsId))
                .FirstOrDefault();

            // A stored checkpoint overrides the position the constructor chose, including an
            // explicit checkpoint time.
            if (timestamps != null)
                _lastTs = timestamps["ts"];

            var token = _tokenSource.Token;
            Task.Run(async () =>
            {
                // TailableAwait keeps the cursor open at the end of the oplog, waiting for new
                // entries. OplogReplay lets the server seek straight to the ts bound.
                var options = new FindOptions<BsonDocument>
                {
                    CursorType = CursorType.TailableAwait,
                    OplogReplay = true
                };

                var builder = Builders<BsonDocument>.Filter;
                var filter = builder.Gte("ts", _lastTs);

                while (true)
                {
                    // Dispose cancels this token, which ends the loop. The same token goes to
                    // FindAsync and ForEachAsync, so waits already in progress also stop.
                    if (token.IsCancellationRequested)
                        break;

                    if (_subject.HasObservers == false)
                        continue;

                    try
                    {
                        using (var cursor = await _oplog.FindAsync(filter, options, token))
                        {
                            await cursor.ForEachAsync(document =>
                            {
                                // Advances for every entry, matched or not, so a reopened cursor
                                // resumes after entries that were filtered out.
                                _lastTs = document["ts"];
                                var mongoDocument = new MongoOperation(document);

                                // Operations is treated as bit flags. An entry passes when its
                                // type shares any bit with the monitored set.
                                if ((mongoDocument.OperationType & _monitoredOperations) != 0)
                                    _subject.OnNext(mongoDocument);

                            }, token);
                        }

                        // After the first cursor ends, the bound becomes strictly greater. This
                        // keeps the last seen entry from being emitted twice when the cursor
                        // reopens.
                        filter = builder.Gt("ts", _lastTs);
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and the loop retries with the current filter instead
                        // of ending the task.
                        Crosscutting.Logging.LoggerFactory.CreateLog().LogError($"Erro {nameof(OpLogTail)} > {nameof(Run)}.", ex);
                    }
                }
            }, token);
        }

        public Task RunBetween(DateTime inicio, DateTime fim)
        {
            var token = _tokenSource.Token;
            
            // Both bounds convert to UTC and whole epoch seconds with increment 1. Timestamps
            // compare by seconds, then by increment, so entries in the end second with increment
            // above 1 fall outside the range.
            var inicioTs = new BsonTimestamp((int) inicio.ToUniversalTime().Subtract(new DateTime(1970, 1, 1)).TotalSeconds, 1);
            var fimTs = new BsonTimestamp((int) fim.ToUniversalTime().Subtract(new DateTime(1970, 1, 1)).TotalSeconds, 1);

            var filter = Builders<BsonDocument>
                                           .Filter
                                           .And(
                                                Builders<BsonDocument>.Filter.Gte("ts", inicioTs),
                                                Builders<BsonDocument>.Filter.Lte("ts", fimTs)
                                               );

            // The cursor is not tailable, so the task completes once the range has been read.
            // _lastTs is neither read nor moved.
            var options = new FindOptions<BsonDocument>
            {
                OplogReplay = true
            };

            return Task.Run(async () =>
            {
                try
                {
                    using (var cursor = await _oplog.FindAsync(filter, options, token))
                    {
                        await cursor.ForEachAsync(document =>
                        {
                            var mongoDocument = new MongoOperation(document);

                            if ((mongoDocument.OperationType & _monitoredOperations) != 0)
                                _subject.OnNext(mongoDocument);

                        }, token);
                    }
                }
                catch (Exception ex)
                {
                    Crosscutting.Logging.LoggerFactory.CreateLog().LogError($"Erro {nameof(OpLogTail)} > {nameof(RunBetween)}.", ex);
                }
            }, token);
        }

        public void Dispose()
        {
            // Cancels first so the background loops stop before the subject completes and is
            // disposed.
            _tokenSource.Cancel();
            _subject?.OnCompleted();
            _subject?.Dispose();
            _tokenSource.Dispose();
        }
    }
}
