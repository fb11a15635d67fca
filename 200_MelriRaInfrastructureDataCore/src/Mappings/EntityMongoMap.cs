/*
 * Subclasses supply a namespace name and their entity types; from these it registers MongoDB
 * conventions and class maps, creates the missing collections and builds indexes from attributes.
 * Only types marked with CollectionName get collections and indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Conventions;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core.Mappings
{
    /// <summary>
    /// Prepares the MongoDB base for the program's entities: class maps and conventions, the
    /// collections named by CollectionName and the indexes asked for with Index, UniqueProperty and CompoundIndex.
    /// </summary>
    public abstract class EntityMongoMap
    {
        /// <summary>
        /// Guards the registration flag and the class-map loop across threads; it is static, so
        /// every subclass shares it.
        /// </summary>
        private static readonly object Trava = new object();
        /// <summary>
        /// Static: the convention pack is registered once per process, even with several
        /// subclasses, under the Namespace of whichever runs Convention first.
        /// </summary>
        private static bool _convencoesRegistradas;

        /// <summary>
        /// Name under which the convention pack is registered.
        /// </summary>
        protected abstract string Namespace { get; }

        /// <summary>
        /// Every entity type the subclass handles; abstract ones are skipped when class maps are
        /// built.
        /// </summary>
        protected abstract IEnumerable<Type> GetTypes();

        /// <summary>
        /// Resolved anew on each access, from the default server address and database name that
        /// Util gives.
        /// </summary>
        private IMongoDatabase BaseDados => Util<object>.GetDatabaseFromAddress(Util<object>.GetDefaultMongoServerAddress(12220), Util<object>.GetDefaultMongoDbDatabaseName());

        /// <summary>
        /// Types carrying CollectionName, inherited ones included because the lookup passes true.
        /// </summary>
        private IEnumerable<Type> TiposComColecao => GetTypes().Where(t => t.GetCustomAttributes(typeof(CollectionNameAttribute), true).Any());

        /// <summary>
        /// Fields that a stored document has and the class lacks are ignored, and every entity
        /// type gets its class map once.
        /// </summary>
        public void Convention()
        {
            lock (Trava)
            {
                if (!_convencoesRegistradas)
                {
                    // The filter t => true applies the pack to every type; it is registered before
                    // the loop below because a class map takes the conventions in force when it is
                    // built.
                    ConventionRegistry.Register(Namespace, new ConventionPack { new IgnoreExtraElementsConvention(true) }, t => true);
                    _convencoesRegistradas = true;
                }

                // The IsClassMapRegistered check keeps a second call from mapping a type again.
                foreach (var tipo in GetTypes().Where(t => !t.IsAbstract && !BsonClassMap.IsClassMapRegistered(t)))
                    BsonClassMap.LookupClassMap(tipo);
            }
        }

        /// <summary>
        /// Creates the collections that do not exist yet.
        /// </summary>
        public void Initialize()
        {
            // The existing names are read once into a set, so each missing collection is created
            // with a single call.
            var existentes = new HashSet<string>(BaseDados.ListCollectionNames().ToList());
            // With Distinct, two types that map to the same name lead to one CreateCollection.
            foreach (var nome in TiposComColecao.Select(Util<object>.NomeColecao).Distinct().Where(n => !existentes.Contains(n)))
                BaseDados.CreateCollection(nome);
        }

        public void InitializeServer()
        {
            // Does only what Initialize does.
            Initialize();
        }

        /// <summary>
        /// One ascending index, built in the background, for each field named by an Index attribute.
        /// </summary>
        public void Index()
        {
            foreach (var tipo in TiposComColecao)
            {
                var colecao = BaseDados.GetCollection<BsonDocument>(Util<object>.NomeColecao(tipo));
                // A property attribute without Campo falls back to the property name. A
                // class-level one without Campo gives null and is dropped. [Index] on Cnpj plus a
                // class-level Index whose Campo is Cnpj yields one index.
                var campos = tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .SelectMany(p => p.GetCustomAttributes(typeof(IndexAttribute), true).OfType<IndexAttribute>().Select(a => a.Campo ?? p.Name))
                    .Concat(tipo.GetCustomAttributes(typeof(IndexAttribute), true).OfType<IndexAttribute>().Select(a => a.Campo))
                    .Where(campo => campo != null)
                    .Distinct();

                foreach (var campo in campos)
                    colecao.Indexes.CreateOne(new CreateIndexModel<BsonDocument>(Builders<BsonDocument>.IndexKeys.Ascending(campo),
                        new CreateIndexOptions { Background = true }));

                // Campo is used as given, for property and class attributes alike.
                var unicos = tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .SelectMany(p => p.GetCustomAttributes(typeof(UniquePropertyAttribute), true).OfType<UniquePropertyAttribute>())
                    .Concat(tipo.GetCustomAttributes(typeof(UniquePropertyAttribute), true).OfType<UniquePropertyAttribute>())
                    .Select(a => a.Campo)
                    .Distinct();

                foreach (var campo in unicos)
                    colecao.Indexes.CreateOne(new CreateIndexModel<BsonDocument>(Builders<BsonDocument>.IndexKeys.Ascending(campo),
                        new CreateIndexOptions { Background = true, Unique = true }));

                // Each CompoundIndex gives one index over its Campos in order, all ascending, with
                // the attribute's name and uniqueness.
                foreach (var composto in tipo.GetCustomAttributes(typeof(CompoundIndexAttribute), true).OfType<CompoundIndexAttribute>())
                    colecao.Indexes.CreateOne(new CreateIndexModel<BsonDocument>(
                        Builders<BsonDocument>.IndexKeys.Combine(composto.Campos.Select(c => Builders<BsonDocument>.IndexKeys.Ascending(c))),
                        new CreateIndexOptions { Background = true, Unique = composto.Unique, Name = composto.Nome }));
            }
        }
    }
}
