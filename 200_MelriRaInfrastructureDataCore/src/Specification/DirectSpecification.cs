/*
 * Wraps a ready condition so it can be combined with other specifications.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Core.Specification
{
    /// <summary>
    /// A specification given directly as a condition on the entity.
    /// </summary>
    public class DirectSpecification<TEntity> : Specification<TEntity>
    {
        private readonly Expression<Func<TEntity, bool>> _condicao;

        public DirectSpecification(Expression<Func<TEntity, bool>> condicao)
        {
            // A null condition is rejected here, so SatisfiedBy always returns an expression.
            _condicao = condicao ?? throw new ArgumentNullException(nameof(condicao));
        }

        /// <summary>
        /// Returns the same expression instance on each call.
        /// </summary>
        public override Expression<Func<TEntity, bool>> SatisfiedBy() => _condicao;
    }
}
