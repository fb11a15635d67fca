using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Resources;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// Classe auxiliar para trabalhar operações de escrita em repositórios mongo
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public class RepositoryBaseWrite<TEntity> : RepositoryMongo<TEntity, ObjectId>, IRepositoryBaseWrite<TEntity> 
        where TEntity : class, IEntity<ObjectId>
    {
        /// <summary>
        /// Adiciona uma entidade no conjunto
        /// </summary>
        /// <param name="entity">Entidade</param>
        public virtual void Add(TEntity entity)
        {
            // Any failure that the two checks below let through is rethrown by throw; with its
            // original stack.
            try
            {
                Collection.InsertOne(entity);
            }
            #region Catch

            catch (Exception ex)
            {
                // E11000 is the MongoDB duplicate-key code. The '$' form is tested first and the
                // field name is taken from after the last '$', up to the first '_'. For example,
                // "...index: $email_1 dup key..." gives "email".
                AssertionConcern.AssertArgumentFalse(ex.Message.Contains("E11000") && ex.Message.Contains("$"), string.Format(Messages.exception_Duplicado, ex.Message.Split('$').LastOrDefault()?.Split('_').FirstOrDefault()));
                // For E11000 messages without '$', the field name comes from the first
                // space-separated word containing "_1", cut at its first '_'. For example,
                // "email_1" gives "email".
                AssertionConcern.AssertArgumentFalse(ex.Message.Contains("E11000"), string.Format(Messages.exception_Duplicado, ex.Message.Split(' ').FirstOrDefault(x => x.Contains("_1"))?.Split('_').FirstOrDefault()));
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Inserts first and only then returns a compensating action. The closure holds this same
        /// instance and deletes by the Id it carries when invoked.
        /// </summary>
        public virtual Action AddWithDeleteAction(TEntity entity)
        {
            Add(entity);
            return () => Delete(entity);
        }

        /// <summary>
        /// Adiciona as entidades em massa no conjunto
        /// </summary>
        /// <param name="entities">Entidades</param>
        public virtual void Add(IEnumerable<TEntity> entities)
        {
            // Bulk insert with no duplicate-key translation, so callers get the raw driver
            // exception.
            Collection.InsertMany(entities);
        }

        /// <summary>
        /// Inseri novas entidaes em massa de forma assincrona
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        public virtual Task AddAsync(IEnumerable<TEntity> entities)
        {
            // Like the other async writes, this skips the duplicate-key message translation done
            // in Add and Update.
            return Collection.InsertManyAsync(entities);
        }

        /// <summary>
        /// Inseri uma nova entidade de forma assincrona
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public virtual Task AddAsync(TEntity entity)
        {
            return Collection.InsertOneAsync(entity);
        }

        /// <summary>
        /// Atualiza de forma assincrona entidades no repositório mongodb
        /// </summary>
        /// <param name="entities">Entidades</param>
        /// <returns></returns>
        public async Task UpdateAsync(IEnumerable<TEntity> entities)
        {
            // Entities are replaced one at a time, in order. This is not atomic: a failure stops
            // the loop, and earlier replacements stay applied.
            foreach (TEntity entity in entities)
                await UpdateAsync(entity);
        }

        /// <summary>
        /// Atualizar repositório de maneira assíncrona
        /// </summary>
        /// <param name="entity">Entidade</param>
        /// <returns></returns>
        public virtual async Task UpdateAsync(TEntity entity)
        {
            // Upsert: when no document has this Id, the entity is inserted instead of replaced.
            await Collection.ReplaceOneAsync(x => x.Id.Equals(entity.Id), entity, new UpdateOptions { IsUpsert = true });
        }

        /// <summary>
        /// Deleta o entidade de forma assíncrona
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public async Task DeleteAsync(TEntity entity)
        {
            await Collection.DeleteOneAsync(x => x.Id.Equals(entity.Id));
        }

        /// <summary>
        /// Deleta entidades de forma assíncrona
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        public async Task DeleteAsync(ISpecification<TEntity> specification)
        {
            // Removes every document matched by the specification's filter, not just one.
            await Collection.DeleteManyAsync(specification.SatisfiedBy());
        }

        /// <summary>
        /// Atualizar repositório
        /// </summary>
        /// <param name="entity">Entidade</param>
        public virtual void Update(TEntity entity)
        {                       
            #region Tratamento de erro
            
            // Same duplicate-key translation as Add. An upsert can also hit a unique index on
            // insert.
            try
            {
                Collection.ReplaceOne(x => x.Id.Equals(entity.Id), entity, new UpdateOptions { IsUpsert = true });
            }
            catch (Exception ex)
            {
                AssertionConcern.AssertArgumentFalse(ex.Message.Contains("E11000") && ex.Message.Contains("$"), string.Format(Messages.exception_Duplicado, ex.Message.Split('$').LastOrDefault()?.Split('_').FirstOrDefault()));
                AssertionConcern.AssertArgumentFalse(ex.Message.Contains("E11000"), string.Format(Messages.exception_Duplicado, ex.Message.Split(' ').FirstOrDefault(x => x.Contains("_1"))?.Split('_').FirstOrDefault()));
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Atualiza repositório com base em um conjunto de entidades
        /// </summary>
        /// <param name="entities">Entidades</param>
        public virtual void Update(IEnumerable<TEntity> entities)
        {
            // Sequential and not atomic. The first failing entity stops the rest, and earlier
            // updates remain.
            foreach (TEntity entity in entities)
                Update(entity);
        }

        /// <summary>
        /// Deleta todos os objetos deste repositório
        /// </summary>
        public void DeleteAll()
        {
            // Empty filter matches every document. The collection and its indexes are kept, unlike
            // in DropCollection.
            Collection.DeleteMany(entity => true);       
        }

        /// <summary>
        /// Deleta todos os objetos deste repositório
        /// </summary>
        public void DropCollection()
        {
            // This also removes the collection's indexes, not only its documents.
            Collection.Database.DropCollection(Collection.CollectionNamespace.CollectionName);
        }

        /// <summary>
        /// Deleta uma entidade
        /// </summary>
        /// <param name="entity">Entity</param>
        public void Delete(TEntity entity)
        {
            Collection.DeleteOne(x => x.Id.Equals(entity.Id));
        }

        /// <summary>
        /// Deleta uma lista de entidades com base nas entidades
        /// </summary>
        /// <param name="entities"></param>
        public void Delete(IEnumerable<TEntity> entities)
        {
            // One round trip using $in on the Ids. An empty list matches nothing and deletes
            // nothing.
            Collection.DeleteMany(Builders<TEntity>.Filter.In(x => x.Id, entities.Select(x => x.Id)));
        }

        /// <summary>
        /// Atualiza um campo de uma entidade
        /// </summary>
        /// <param name="id">ID do campo que voce quer atualizar</param>
        /// <param name="campo">Campo que voce deseja atualizar</param>
        /// <param name="valor">Valor que esse campo vai receber</param>
        /// <returns></returns>
        public TEntity AtualizarCampo<TValue>(ObjectId id, Expression<Func<TEntity, TValue>> campo, TValue valor)
        {
            // The collection is resolved from the default server address, not taken from the
            // Collection field, so it can differ from the one given to the constructor.
            IMongoCollection<TEntity> collection = GetCollection<TEntity>();
            // Returns the document as it is after the update, or null when no document has this
            // Id.
            return collection.FindOneAndUpdate<TEntity>(x => x.Id.Equals(id),
                                               Builders<TEntity>.Update.Set(campo, valor),
                                               new FindOneAndUpdateOptions<TEntity> { ReturnDocument = ReturnDocument.After });
        }

        /// <summary>
        /// Atualiza um campo de uma entidade
        /// </summary>
        /// <typeparam name="TValue">Tipo do campo que será alterado</typeparam>
        /// <param name="specification">Especificação</param>
        /// <param name="campo">Campo</param>
        /// <param name="valor">Dado que será inserido no campo</param>
        /// <returns></returns>
        public long AtualizarCampo<TValue>(ISpecification<TEntity> specification, Expression<Func<TEntity, TValue>> campo, TValue valor)
        {
            // ModifiedCount leaves out matched documents that already held this value, so it can
            // be lower than the number matched.
            return GetCollection<TEntity>().UpdateMany(specification.SatisfiedBy(),
                                                Builders<TEntity>.Update.Set(campo, valor))
                                                .ModifiedCount;
        }
    }
}
