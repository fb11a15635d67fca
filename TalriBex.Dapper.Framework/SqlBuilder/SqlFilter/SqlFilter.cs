using System;
using System.Linq.Expressions;

namespace TalriBex.Dapper.Framework.SqlBuilder.SqlFilter
{
    /// <summary>
    /// Where clause of a SqlSelect&lt;T&gt;, written as From(field).Operator(value).And(field)...
    /// A null alias means the main table of the select; another table is named by the alias it was
    /// joined under.
    /// </summary>
    public class SqlFilter<T>
    {
        public SqlFilter(ImmutableList<ISqlFilterItem> itens)
        {
            Itens = itens;
        }

        public ImmutableList<ISqlFilterItem> Itens { get; }

        public SqlFilterField<T, TProp> From<TProp>(Expression<Func<T, TProp>> campo, SqlAlias alias)
            => new SqlFilterField<T, TProp>(this, string.Empty, typeof(T), alias, campo);

        public SqlFilterField<T, TProp> And<TProp>(Expression<Func<T, TProp>> campo, SqlAlias alias)
            => new SqlFilterField<T, TProp>(this, "and", typeof(T), alias, campo);

        public SqlFilterField<T, TProp> And<TTabela, TProp>(Expression<Func<TTabela, TProp>> campo, SqlAlias alias)
            => new SqlFilterField<T, TProp>(this, "and", typeof(TTabela), alias, campo);
    }
}
