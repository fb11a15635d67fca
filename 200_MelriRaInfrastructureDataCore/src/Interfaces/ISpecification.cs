/*
 * Specification pattern: each specification yields the predicate expression its entities must
 * satisfy.
 */
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface ISpecification<TEntity>
    {
        Expression<System.Func<TEntity, bool>> SatisfiedBy();
    }
}
