/*
 * Holds the field half of one where condition until an operator method is called. That call builds
 * a SqlFilterItem and returns a new SqlFilter<T> holding it, leaving the filter it came from
 * unchanged.
 */
using System;
using System.Linq.Expressions;

namespace TalriBex.Dapper.Framework.SqlBuilder.SqlFilter
{
    /// <summary>
    /// The field of a condition being written; the operator completes it and gives back the filter
    /// with the condition added.
    /// </summary>
    public class SqlFilterField<T, TProp>
    {
        private readonly SqlFilter<T> _filtro;
        private readonly string _conector;
        private readonly Type _tabela;
        private readonly SqlAlias _alias;
        private readonly string _campo;

        public SqlFilterField(SqlFilter<T> filtro, string conector, Type tabela, SqlAlias alias, LambdaExpression campo)
        {
            _filtro = filtro;
            _conector = conector;
            _tabela = tabela;
            _alias = alias;
            // The name is resolved here, so a lambda that is not a property throws
            // NotSupportedException at From or And, before any operator is chosen.
            _campo = SqlExpression.NomeCampo(campo.Body);
        }

        public SqlFilter<T> GreaterThan(TProp valor) => Adicionar(">", true, valor);

        public SqlFilter<T> GreaterThanOrEqual(TProp valor) => Adicionar(">=", true, valor);

        public SqlFilter<T> LessThanOrEqual(TProp valor) => Adicionar("<=", true, valor);

        public SqlFilter<T> NotEqualTo(TProp valor) => Adicionar("<>", true, valor);

        /// <summary>
        /// TemValor is false here, so SqlSelect.Where writes no placeholder after the operator.
        /// </summary>
        public SqlFilter<T> IsNull() => Adicionar("is null", false, null);

        public SqlFilter<T> IsNotNull() => Adicionar("is not null", false, null);

        /// <summary>
        /// ImmutableList.Add copies the items, so one filter can be extended in two different ways
        /// without either branch seeing the other's condition.
        /// </summary>
        private SqlFilter<T> Adicionar(string operador, bool temValor, object valor)
            => new SqlFilter<T>(_filtro.Itens.Add(new SqlFilterItem(_conector, _tabela, _alias, _campo, operador, temValor, valor)));
    }
}
