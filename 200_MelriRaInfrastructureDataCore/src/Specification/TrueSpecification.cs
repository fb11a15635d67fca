/*
 * Gives a specification whose condition is true for any entity, so filtering with it keeps every
 * entity.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Core.Specification
{
    /// <summary>
    /// Satisfied by every entity.
    /// </summary>
    public class TrueSpecification<TEntity> : Specification<TEntity>
    {
        public override Expression<Func<TEntity, bool>> SatisfiedBy() => x => true;
    }
}
