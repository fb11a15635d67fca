/*
 * Merges two boolean lambdas into one lambda that keeps the left one's parameter, joined by the
 * operator given (AndAlso or OrElse).
 */
using System;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Data.Core.Specification
{
    /// <summary>
    /// Joins two conditions into one over a single parameter, so that the MongoDB driver can
    /// translate the result.
    /// </summary>
    internal static class CombinacaoExpressoes
    {
        public static Expression<Func<T, bool>> Combinar<T>(Expression<Func<T, bool>> esquerda, Expression<Func<T, bool>> direita,
            Func<Expression, Expression, BinaryExpression> operador)
        {
            var parametro = esquerda.Parameters[0];
            // For x => x.A and y => y.B, y is replaced by x, giving x => x.A && x.B. Otherwise the
            // right body would refer to a parameter the new lambda does not declare.
            var corpoDireita = new TrocaParametro(direita.Parameters[0], parametro).Visit(direita.Body);
            return Expression.Lambda<Func<T, bool>>(operador(esquerda.Body, corpoDireita), parametro);
        }

        private class TrocaParametro : ExpressionVisitor
        {
            private readonly ParameterExpression _de;
            private readonly ParameterExpression _para;

            public TrocaParametro(ParameterExpression de, ParameterExpression para)
            {
                _de = de;
                _para = para;
            }

            /// <summary>
            /// Only the right lambda's own parameter is swapped; any other node is visited as
            /// usual.
            /// </summary>
            protected override Expression VisitParameter(ParameterExpression node) => node == _de ? _para : base.VisitParameter(node);
        }
    }
}
