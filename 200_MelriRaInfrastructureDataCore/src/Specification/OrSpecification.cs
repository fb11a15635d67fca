/*
 * Combines two specifications into one whose condition is their logical OR, built by
 * CombinacaoExpressoes over a single parameter.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Core.Specification
{
    /// <summary>
    /// Satisfied when either specification is.
    /// </summary>
    public class OrSpecification<TEntity> : Specification<TEntity>
    {
        private readonly ISpecification<TEntity> _esquerda;
        private readonly ISpecification<TEntity> _direita;

        public OrSpecification(ISpecification<TEntity> esquerda, ISpecification<TEntity> direita)
        {
            _esquerda = esquerda ?? throw new ArgumentNullException(nameof(esquerda));
            // Null specifications are rejected here, so SatisfiedBy never meets one.
            _direita = direita ?? throw new ArgumentNullException(nameof(direita));
        }

        /// <summary>
        /// OrElse short-circuits: the right condition is checked only when the left one fails.
        /// </summary>
        public override Expression<Func<TEntity, bool>> SatisfiedBy() =>
            CombinacaoExpressoes.Combinar(_esquerda.SatisfiedBy(), _direita.SatisfiedBy(), Expression.OrElse);
    }
}
