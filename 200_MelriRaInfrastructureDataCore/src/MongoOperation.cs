/*
 * Wraps one raw oplog entry. The op code becomes an Operations value, ts becomes a time and ns
 * splits into database and collection. The o field and the whole entry stay available as Data and
 * Source.
 */
using System;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core
{
    public sealed class MongoOperation
    {
        public DateTime When { get; }
        public Operations OperationType { get; }
        public string DatabaseAffected { get; }
        public string CollectionAffected { get; }
        public BsonDocument Data { get; }
        public BsonDocument Source { get; }

        internal MongoOperation(BsonDocument operation)
        {
            OperationType = ParseOperation(operation["op"].ToString());
            // Counts the timestamp's seconds from the Unix epoch and drops its increment counter;
            // the result has unspecified kind.
            When = new DateTime(1970, 1, 1).AddSeconds(operation["ts"].AsBsonTimestamp.Timestamp);

            if ((OperationType & (Operations.InsertUpdateAndDelete)) != 0)
            {
                // Example: ns "shop.orders" gives database "shop" and collection "orders". Types
                // outside the mask leave both names null.
                var parts = operation["ns"].ToString().Split('.');
                DatabaseAffected = parts[0];
                CollectionAffected = parts[1];
            }

            Data = operation["o"].AsBsonDocument;
            Source = operation;
        }

        static Operations ParseOperation(string operation)
        {
            switch (operation)
            {
                case "i":
                    return Operations.Insert;
                case "u":
                    return Operations.Update;
                case "d":
                    return Operations.Delete;
                default:
                    return Operations.Unsupported;
            }
        }
    }
}
