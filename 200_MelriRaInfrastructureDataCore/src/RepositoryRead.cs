/*
 * Runs read-only queries against a MongoDB collection of entities keyed by ObjectId, using the
 * Collection inherited from RepositoryMongo. Every specification-based query turns its
 * specification into a driver filter through ToFilter. The text-search overloads use GetFilter to
 * AND that filter with prefix regexes on InformacoesPesquisa, then page and optionally sort the
 * cursor with SortEx before materializing it. The remaining methods build filters straight from
 * field expressions (In, Eq, ElemMatch, Where) and return either a list or the first match.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Infrastructure.Data.Core
{
    public class RepositoryRead<TEntity> : RepositoryMongo<TEntity, ObjectId>, IRepositoryRead<TEntity> where TEntity : class, IEntity<ObjectId>
    {
        public virtual TEntity GetById(ObjectId id)
        {
            // Returns the first document whose Id equals the given id, or null when none matches.
            var document = Collection.Find(x => x.Id.Equals(id)).FirstOrDefault();
            return document;
        }

        /// <summary>
        /// A FilterDefinitionSpecification already carries a driver filter, which is used as-is;
        /// any other specification's SatisfiedBy result becomes the filter.
        /// </summary>
        protected FilterDefinition<TEntity> ToFilter(ISpecification<TEntity> specification)
        {
            var filter = specification as FilterDefinitionSpecification<TEntity>;
            if (filter != null)
                return filter.Filter;

            return specification.SatisfiedBy();
        }

        public virtual TEntity FindOne(ISpecification<TEntity> specification)
        {
            var document = Collection.FindSync(ToFilter(specification)).FirstOrDefault();
            return document;
        }

        public virtual IEnumerable<TEntity> Find(ISpecification<TEntity> specification)
        {
            var document = Collection.FindSync(ToFilter(specification)).ToList();
            return document;
        }

        public async Task<long> CountAsync(ISpecification<TEntity> specification)
        {
            return await Collection.CountAsync(ToFilter(specification));
        }

        public virtual async Task<IEnumerable<TEntity>> FindAsync(ISpecification<TEntity> specification)
        {
            var documents = await Collection.Find(ToFilter(specification)).ToListAsync();

            return documents;
        }

        /// <summary>
        /// When informacao contains '|', each segment runs as its own query with the same page and
        /// size, and the results are appended in segment order. So "a|b" with tamanho 10 can return
        /// up to 20 documents before duplicates are removed by Id. A null informacao becomes empty,
        /// so only the specification filters.
        /// </summary>
        public virtual async Task<IPage<TEntity>> Find(ISpecification<TEntity> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = SortType.Ascending, Expression<Func<TEntity, object>> pOrderBy = null)
        {
            var documents = new List<TEntity>();

            if (HelperObject.IsNull(informacao))
                informacao = string.Empty;

            if (informacao.Contains("|"))
            {
                var strGeneroStrings = HelperIEnumerable.ToListEmptyWhenNull(informacao.Split('|'));
                foreach (var item in strGeneroStrings)
                {
                    var documentsI = await SortEx(Collection.Find(GetFilter(specification, item)), pagina, tamanho, pSort, pOrderBy).ToListAsync();
                    documents.AddRange(documentsI);
                }
            }
            else
                documents = await SortEx(Collection.Find(GetFilter(specification, informacao)), pagina, tamanho, pSort, pOrderBy).ToListAsync();


            // The page records the requested pagina and tamanho, not how many documents were
            // actually collected.
            return new Page<TEntity>(pagina, tamanho, documents.DistinctBy(x => x.Id));
        }

        public TEntity FindOne(ISpecification<TEntity> specification, string informacao, SortType pSort = SortType.Ascending, Expression<Func<TEntity, object>> pOrderBy = null)
        {
            // Page 1 with size 1 limits the server query to the first document after the optional
            // sort.
            var document = SortEx(Collection.Find(GetFilter(specification, informacao)), 1, 1, pSort, pOrderBy).FirstOrDefault();
            return document;
        }

        protected virtual FilterDefinition<TEntity> GetFilter(ISpecification<TEntity> specification, string informacao)
        {
            var filtros = new List<FilterDefinition<TEntity>>();


            filtros.Add(ToFilter(specification));
            // A document must satisfy both the specification and every search term on its
            // InformacoesPesquisa field.
            filtros.Add(GetFilterInformacaoPesquisa<TEntity>(x => x.InformacoesPesquisa, informacao));

            var filtro = Builders<TEntity>.Filter.And(filtros);
            return filtro;
        }

        protected FilterDefinition<T> GetFilterInformacaoPesquisa<T>(Expression<Func<T, object>> expression, string informacao)
        {
            // Normalizes the search text by removing diacritics, applying RemoverSinalMais and
            // lowercasing. For example, "João Silva" becomes "joao silva".
            var pesquisa = HelperString.RemoverSinalMais(HelperString.RemoveDiacritics(informacao)).ToLower();

            // Blank text yields the empty filter, which matches every document, so the
            // specification alone decides.
            if (string.IsNullOrWhiteSpace(pesquisa))
                return Builders<T>.Filter.Empty;

            // Splits on whitespace and turns each term into an anchored prefix regex; Regex.Escape
            // makes metacharacters literal. "joao silva" becomes ^joao.* AND ^silva.*. Consecutive
            // spaces produce empty terms whose regex ^.* matches any string.
            var queries = pesquisa
                        .Split()
                        .Select(termo =>
                        {
                            return Builders<T>.Filter.Regex(
                                expression,
                                new MongoDB.Bson.BsonRegularExpression("^" + Regex.Escape(termo) + ".*"));
                        });
            return Builders<T>.Filter.And(queries);
        }


        /// <summary>
        /// Forwards to the generic overload with TEntity.
        /// </summary>
        protected IFindFluent<TEntity, TEntity> SortEx(IFindFluent<TEntity, TEntity> find, short pagina, int tamanho, SortType pSort, Expression<Func<TEntity, object>> pOrderBy)
        {
            return SortEx<TEntity>(find, pagina, tamanho, pSort, pOrderBy);
        }

        /// <summary>
        /// Skips tamanho*(pagina-1) documents, so page 3 of size 10 skips 20 and returns at most
        /// 10. The server applies skip before limit whatever the call order here. With the default
        /// int.MaxValue size, only page 1 keeps that product from overflowing.
        /// </summary>
        protected IFindFluent<T, T> SortEx<T>(IFindFluent<T, T> find, short pagina, int tamanho, SortType pSort, Expression<Func<T, object>> pOrderBy)  where T : class, IEntity<ObjectId>
        {
            // Without pOrderBy no sort is set, so the order of results is whatever the server
            // returns.
            if (HelperObject.IsNull(pOrderBy))
                return find.Limit(tamanho).Skip(tamanho * (pagina - 1));

            return pSort == SortType.Ascending ?
            find.Sort(Builders<T>.Sort.Ascending(pOrderBy)).Limit(tamanho).Skip(tamanho * (pagina - 1)) :
            find.Sort(Builders<T>.Sort.Descending(pOrderBy)).Limit(tamanho).Skip(tamanho * (pagina - 1));
        }

        public virtual IEnumerable<TEntity> GetIn<TField>(Expression<Func<TEntity, TField>> field, IEnumerable<TField> fieldData)
        {
            // Matches documents whose field value appears in fieldData; an empty fieldData matches
            // nothing.
            var filtro = Builders<TEntity>.Filter.In(field, fieldData);
            return Collection.Find(filtro).ToList();
           
        }

        public virtual TEntity GetOneBy<TField>(Expression<Func<TEntity, TField>> field, TField fieldData)
        {
            // Returns the first document whose field equals fieldData, or null.
            var filtro = Builders<TEntity>.Filter.Eq(field, fieldData);
            return Collection.Find(filtro).FirstOrDefault();
        }

        public IEnumerable<TEntity> GetByListAndFields<TField>(Expression<Func<TEntity, IEnumerable<TField>>> fieldList, Expression<Func<TField, bool>> fieldListFilter, params Expression<Func<TEntity, bool>>[] fieldFilters)
        {
            // ElemMatch requires a single array element to satisfy fieldListFilter on its own.
            var filter1 = Builders<TEntity>.Filter.ElemMatch(fieldList, fieldListFilter);

            // The predicates are materialized into a list so the ElemMatch filter can be appended;
            // all of them are then ANDed together.
            var filter2s = fieldFilters.Select(fieldFilter => Builders<TEntity>.Filter.Where(fieldFilter)).ToListEmptyWhenNull();
            filter2s.Add(filter1);

            var filter = Builders<TEntity>.Filter.And(filter2s);
            return Collection.Find(filter).ToList();
        }

        public IEnumerable<TEntity> GetByFields(params Expression<Func<TEntity, bool>>[] fieldFilters)
        {
            var filters = fieldFilters.Select(fieldFilter => Builders<TEntity>.Filter.Where(fieldFilter));


            var filter = Builders<TEntity>.Filter.And(filters);
            return Collection.Find(filter).ToList();
        }

        public long Count(ISpecification<TEntity> specification)
        {
            return Collection.Count(ToFilter(specification));
        }

        public async Task ForEachAsync(ISpecification<TEntity> specification, Action<TEntity> action)
        {


            // Streams matching documents through the cursor and calls action once per document,
            // without first building a list.
            await Collection.Find(ToFilter(specification)).ForEachAsync(x => action(x));
        }
    }
}
