/*
 * Write side of a repository for ObjectId-keyed entities. It offers synchronous and Task-based
 * add, update and delete for one entity or a sequence, delete by specification, and clearing or
 * dropping the whole collection. Single-field updates take the field as an expression and the new
 * value. They are addressed either by id, returning an entity, or by specification, returning a
 * long.
 */
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IRepositoryBaseWrite<TEntity> where TEntity : class, IEntity<ObjectId>
    {
        void Add(TEntity entity);

        System.Action AddWithDeleteAction(TEntity entity);

        void Add(IEnumerable<TEntity> entities);

        void Update(TEntity entity);

        void Update(IEnumerable<TEntity> entities);

        void DeleteAll();

        void Delete(TEntity entity);

        void Delete(IEnumerable<TEntity> entities);

        Task AddAsync(TEntity entity);

        Task AddAsync(IEnumerable<TEntity> entities);

        Task UpdateAsync(IEnumerable<TEntity> entities);

        Task UpdateAsync(TEntity entity);

        Task DeleteAsync(TEntity entity);

        Task DeleteAsync(ISpecification<TEntity> specification);

        TEntity AtualizarCampo<TValue>(ObjectId id, Expression<System.Func<TEntity, TValue>> campo, TValue valor);

        long AtualizarCampo<TValue>(ISpecification<TEntity> specification, Expression<System.Func<TEntity, TValue>> campo, TValue valor);

        void DropCollection();
    }
}
