/*
 * Read side of a repository for ObjectId-keyed entities. Queries are expressed as ISpecification
 * predicates, as an expression-selected field with one value or a set of values, or as a list of
 * boolean expressions. Results come back as one entity, a sequence, a page, a count, or one
 * callback per entity through ForEachAsync. GetByListAndFields pairs a filter on an inner
 * collection with filters on the entity itself.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MongoDB.Driver.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IRepositoryRead<TEntity>
        where TEntity : class, IEntity<ObjectId>
    {
        TEntity GetById(ObjectId id);

        TEntity FindOne(ISpecification<TEntity> specification);

        IEnumerable<TEntity> Find(ISpecification<TEntity> specification);
        
        Task<IEnumerable<TEntity>> FindAsync(ISpecification<TEntity> specification);

        /// <summary>
        /// With the defaults (page 1, size int.MaxValue, SortType.None), a single page holds every
        /// match. pOrderBy selects the sort key when a sort type is given.
        /// </summary>
        Task<IPage<TEntity>> Find(
            ISpecification<TEntity> specification,
            string informacao,
            short pagina = 1,
            int tamanho = int.MaxValue,
            SortType pSort = SortType.None,
            Expression<System.Func<TEntity, object>> pOrderBy = null);

        IEnumerable<TEntity> GetIn<TField>(Expression<System.Func<TEntity, TField>> field, IEnumerable<TField> fieldData);

        TEntity GetOneBy<TField>(Expression<System.Func<TEntity, TField>> field, TField fieldData);

        IEnumerable<TEntity> GetByListAndFields<TField>(
            Expression<System.Func<TEntity, IEnumerable<TField>>> fieldList,
            Expression<System.Func<TField, bool>> fieldListFilter,
            params Expression<System.Func<TEntity, bool>>[] fieldFilters);
        
        IEnumerable<TEntity> GetByFields(params Expression<System.Func<TEntity, bool>>[] fieldFilters);

        TEntity FindOne(
            ISpecification<TEntity> specification,
            string informacao,
            SortType pSort = SortType.None,
            Expression<System.Func<TEntity, object>> pOrderBy = null);

        Task<long> CountAsync(ISpecification<TEntity> specification);

        long Count(ISpecification<TEntity> specification);

        Task ForEachAsync(ISpecification<TEntity> specification, System.Action<TEntity> action);
    }
}
