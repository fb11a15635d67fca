/*
 * Extension methods that list a client's database names and a database's collection names. Each
 * name is read from the name field of the driver's listing documents.
 */
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core
{
    public static class MongoExtensions
    {
        public static IEnumerable<string> GetDatabaseNames(this MongoClient client)
        {
            return client.ListDatabases().ToEnumerable().Select(d => d["name"].ToString());
        }

        public static IEnumerable<string> GetCollectionNames(this IMongoDatabase database)
        {
            return database.ListCollections().ToEnumerable().Select(d => d["name"].ToString());
        }
    }
}
