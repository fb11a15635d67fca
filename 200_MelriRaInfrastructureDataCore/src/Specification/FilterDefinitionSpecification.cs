using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Core.Specification
{
    /// <summary>
    /// A specification given as a MongoDB filter, for conditions that have no LINQ form. The
    /// repositories hand the filter to the driver as it is; it has no expression of its own.
    /// </summary>
    public class FilterDefinitionSpecification<TEntity> : ISpecification<TEntity>
    {
        public FilterDefinitionSpecification(FilterDefinition<TEntity> filter)
        {
            Filter = filter ?? throw new ArgumentNullException(nameof(filter));
        }

        public FilterDefinition<TEntity> Filter { get; }

        public Expression<Func<TEntity, bool>> SatisfiedBy()
        {
            throw new NotSupportedException("Um filtro do MongoDB não tem expressão equivalente.");
        }
    }
}
