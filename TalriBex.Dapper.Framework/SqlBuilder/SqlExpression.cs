/*
 * Turns join and filter lambdas into SQL text by walking the expression tree recursively. A member
 * of a known lambda parameter becomes alias.column, and a subtree with no parameter is evaluated
 * and passed to the caller's parametro callback, whose placeholder is written instead. and/or,
 * comparisons and not are rebuilt around these leaves. Any other shape that touches a parameter
 * throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TalriBex.Dapper.Framework.SqlBuilder
{
    /// <summary>
    /// Writes the lambdas of joins and filters as SQL: a property of a lambda parameter becomes
    /// alias.column, and any other value is handed to a parameter, never written into the text.
    /// </summary>
    internal static class SqlExpression
    {
        /// <summary>
        /// Only these eight node types are written as operators. A binary such as x.A + 1 is not in
        /// the table; it still reaches the parameter check and throws, while a parameter-free one
        /// such as 2 + 3 is evaluated to one value.
        /// </summary>
        private static readonly Dictionary<ExpressionType, string> Operadores = new Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "=" },
            { ExpressionType.NotEqual, "<>" },
            { ExpressionType.GreaterThan, ">" },
            { ExpressionType.GreaterThanOrEqual, ">=" },
            { ExpressionType.LessThan, "<" },
            { ExpressionType.LessThanOrEqual, "<=" },
            { ExpressionType.AndAlso, "and" },
            { ExpressionType.OrElse, "or" }
        };

        /// <summary>
        /// Only the member name is kept, so x =&gt; (object)x.Id gives "Id" once the box is
        /// stripped. A member reached through another member, such as x.A.B, gives "B".
        /// </summary>
        public static string NomeCampo(Expression corpo)
        {
            if (SemConversao(corpo) is MemberExpression membro)
                return membro.Member.Name;

            throw new NotSupportedException($"The field must be a property of the table: {corpo}");
        }

        /// <summary>
        /// aliases gives the table alias of each lambda parameter; parametro stores a value and
        /// returns its placeholder.
        /// </summary>
        public static string Traduzir(Expression expressao, IDictionary<ParameterExpression, string> aliases, Func<object, string> parametro)
        {
            // Conversions are stripped first, because comparing a nullable column with a constant,
            // as in x.Qtd == 5 with int?, wraps one side in Convert.
            expressao = SemConversao(expressao);

            if (expressao is BinaryExpression binaria && Operadores.TryGetValue(binaria.NodeType, out var operador))
            {
                // and/or are parenthesized so nesting survives: (x.A == a || x.B == b) && x.C == c
                // becomes "((x.A = @p0 or x.B = @p1) and x.C = @p2)".
                if (binaria.NodeType == ExpressionType.AndAlso || binaria.NodeType == ExpressionType.OrElse)
                    return $"({Traduzir(binaria.Left, aliases, parametro)} {operador} {Traduzir(binaria.Right, aliases, parametro)})";

                // A comparison with null is written "is null" / "is not null", as SQL needs.
                if (binaria.NodeType == ExpressionType.Equal || binaria.NodeType == ExpressionType.NotEqual)
                {
                    var nulo = binaria.NodeType == ExpressionType.Equal ? "is null" : "is not null";

                    // The right side is checked first. x.Nome == null gives "x.Nome is null", and
                    // null != x.Nome gives "x.Nome is not null". A captured variable that holds
                    // null also counts, since it is evaluated.
                    if (IsNulo(binaria.Right))
                        return $"{Traduzir(binaria.Left, aliases, parametro)} {nulo}";
                    if (IsNulo(binaria.Left))
                        return $"{Traduzir(binaria.Right, aliases, parametro)} {nulo}";
                }

                // Left is translated before Right, so placeholders are numbered in left-to-right
                // order of the lambda.
                return $"{Traduzir(binaria.Left, aliases, parametro)} {operador} {Traduzir(binaria.Right, aliases, parametro)}";
            }

            if (expressao.NodeType == ExpressionType.Not)
                return $"not ({Traduzir(((UnaryExpression)expressao).Operand, aliases, parametro)})";

            // Only a property read directly on a parameter listed in aliases becomes a column. A
            // parameter missing from aliases falls through to the exception, because it uses a
            // parameter.
            if (expressao is MemberExpression membro && membro.Expression is ParameterExpression tabela && aliases.ContainsKey(tabela))
                return $"{aliases[tabela]}.{membro.Member.Name}";

            // A parameter-free subtree, such as a captured local or a method call on one, is
            // evaluated now and sent as a value, never as text.
            if (!UsaParametro(expressao))
                return parametro(Avaliar(expressao));

            throw new NotSupportedException($"Expression not supported in SQL: {expressao}");
        }

        /// <summary>
        /// Enums go to the database as their number.
        /// </summary>
        public static object ValorBanco(object valor)
            => valor is Enum ? Convert.ChangeType(valor, Enum.GetUnderlyingType(valor.GetType())) : valor;

        private static Expression SemConversao(Expression expressao)
        {
            while (expressao.NodeType == ExpressionType.Convert || expressao.NodeType == ExpressionType.ConvertChecked)
                expressao = ((UnaryExpression)expressao).Operand;

            return expressao;
        }

        private static bool IsNulo(Expression expressao)
            => !UsaParametro(expressao) && Avaliar(expressao) == null;

        /// <summary>
        /// Each call compiles a new delegate; the Convert to object boxes value types so one
        /// Func&lt;object&gt; serves every type.
        /// </summary>
        private static object Avaliar(Expression expressao)
            => Expression.Lambda<Func<object>>(Expression.Convert(expressao, typeof(object))).Compile()();

        /// <summary>
        /// Walks the whole subtree and reports true as soon as any parameter node is visited.
        /// </summary>
        private static bool UsaParametro(Expression expressao)
        {
            var visitante = new VisitanteParametro();
            visitante.Visit(expressao);
            return visitante.Encontrou;
        }

        private class VisitanteParametro : ExpressionVisitor
        {
            public bool Encontrou { get; private set; }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Encontrou = true;
                return node;
            }
        }
    }
}
