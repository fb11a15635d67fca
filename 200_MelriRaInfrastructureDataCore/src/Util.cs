using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// Connections to the program's MongoDB: the local instance, a replica set named rs0, and
    /// one client kept per address. The user and password, when the instance asks for them, come
    /// from the appSettings MongoDbUsuario and MongoDbSenha of the program's configuration file.
    /// </summary>
    public static class Util<T>
    {
        private const string NomeReplicaSet = "rs0";
        private const string NomeBaseDados = "MelriRa";

        private static readonly ConcurrentDictionary<string, IMongoClient> Clientes = new ConcurrentDictionary<string, IMongoClient>();

        public static MongoServerAddress GetDefaultMongoServerAddress(int porta) => new MongoServerAddress("127.0.0.1", porta);

        public static string GetDefaultMongoDbDatabaseName() => NomeBaseDados;

        /// <summary>
        /// Credentials on the given authentication database; null when the configuration names no
        /// user.
        /// </summary>
        public static MongoCredential GetMongoCredential(string baseDadosAutenticacao)
        {
            var usuario = ConfigurationManager.AppSettings["MongoDbUsuario"];
            if (string.IsNullOrEmpty(usuario))
                return null;
            return MongoCredential.CreateCredential(baseDadosAutenticacao, usuario, ConfigurationManager.AppSettings["MongoDbSenha"] ?? string.Empty);
        }

        public static IMongoClient CreateClient(MongoServerAddress endereco, int segundosConexao, int segundosOperacao, MongoCredential credencial)
        {
            return new MongoClient(new MongoClientSettings
            {
                Server = endereco,
                ReplicaSetName = NomeReplicaSet,
                Credential = credencial,
                ConnectTimeout = TimeSpan.FromSeconds(segundosConexao),
                SocketTimeout = TimeSpan.FromSeconds(segundosOperacao)
            });
        }

        /// <summary>
        /// A direct connection to one instance, before a replica set or users exist.
        /// </summary>
        public static IMongoClient CreateClientWithoutReplicaSetAndCredentials(MongoServerAddress endereco)
        {
            return new MongoClient(new MongoClientSettings { Server = endereco, DirectConnection = true });
        }

        public static IMongoDatabase GetDatabaseFromAddress(MongoServerAddress endereco, string nomeBaseDados)
        {
            return Clientes.GetOrAdd(endereco.ToString(), _ => CreateClient(endereco, 30, 60, GetMongoCredential("admin")))
                .GetDatabase(nomeBaseDados);
        }

        public static IMongoCollection<TEntity> GetCollectionFromMongoServerAddress<TEntity>(MongoServerAddress endereco)
        {
            return GetCollectionFromMongoServerAddress<TEntity>(endereco, NomeColecao(typeof(TEntity)));
        }

        public static IMongoCollection<TEntity> GetCollectionFromMongoServerAddress<TEntity>(MongoServerAddress endereco, string nomeColecao)
        {
            return GetDatabaseFromAddress(endereco, GetDefaultMongoDbDatabaseName()).GetCollection<TEntity>(nomeColecao);
        }

        /// <summary>
        /// The name given by the entity's CollectionName attribute; the class name when it has none.
        /// </summary>
        public static string NomeColecao(Type tipo)
        {
            var atributo = tipo.GetCustomAttributes(typeof(CollectionNameAttribute), true).OfType<CollectionNameAttribute>().FirstOrDefault();
            return atributo?.Name ?? tipo.Name;
        }
    }
}
