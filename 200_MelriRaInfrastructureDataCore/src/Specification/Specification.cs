using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Core.Specification
{
    /// <summary>
    /// Base of the specifications: the condition they give on the entity.
    /// </summary>
    public abstract class Specification<TEntity> : ISpecification<TEntity>
    {
        public abstract Expression<Func<TEntity, bool>> SatisfiedBy();
    }
}
