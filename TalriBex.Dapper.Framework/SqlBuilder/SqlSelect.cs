using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TalriBex.Dapper.Framework.SqlBuilder
{
    using SqlFilter;

    /// <summary>
    /// Builds "select main.*, joined.* ... from main [joins] [where]" for a main table T. A table is
    /// named after its class unless the constructor names it; each joined table is aliased by its
    /// parameter name in the join lambda, and the main table is known by its own name. Values in
    /// joins and filters go to Parametros, never into CommandText. Joins and Where change this
    /// select; Init gives a copy to change instead.
    /// </summary>
    public class SqlSelect<T>
    {
        private readonly List<Tabela> _tabelas;
        private readonly List<string> _joins;
        private readonly Dictionary<string, object> _parametros;
        private string _where;

        public SqlSelect(string tabela = null)
        {
            var nome = string.IsNullOrEmpty(tabela) ? typeof(T).Name : tabela;

            _tabelas = new List<Tabela> { new Tabela(typeof(T), nome) };
            _joins = new List<string>();
            _parametros = new Dictionary<string, object>();
            _where = string.Empty;
        }

        private SqlSelect(SqlSelect<T> origem)
        {
            _tabelas = origem._tabelas.ToList();
            _joins = origem._joins.ToList();
            _parametros = new Dictionary<string, object>(origem._parametros);
            _where = origem._where;
        }

        /// <summary>
        /// The classes of the tables in the order their columns come in each row.
        /// </summary>
        public IEnumerable<Type> Tipos => _tabelas.Select(t => t.Tipo).ToList();

        public IDictionary<string, object> Parametros => _parametros;

        public string CommandText
        {
            get
            {
                var principal = _tabelas[0].Alias;
                var colunas = string.Join(", ", _tabelas.Select(t => $"{t.Alias}.*"));

                return $"select {colunas} from {principal}{string.Concat(_joins)}{_where}";
            }
        }

        public SqlSelect<T> Init() => new SqlSelect<T>(this);

        public SqlSelect<T> LeftJoin<TJoin>(Expression<Func<TJoin, bool>> condicao) => Join("left", condicao);

        public SqlSelect<T> LeftJoin<T1, TJoin>(Expression<Func<T1, TJoin, bool>> condicao) => Join("left", condicao);

        public SqlSelect<T> LeftJoin<T1, T2, TJoin>(Expression<Func<T1, T2, TJoin, bool>> condicao) => Join("left", condicao);

        public SqlSelect<T> InnerJoin<T1, TJoin>(Expression<Func<T1, TJoin, bool>> condicao) => Join("inner", condicao);

        public SqlSelect<T> Where(SqlFilter<T> filtro)
        {
            var condicoes = filtro.Itens.Select(item =>
            {
                var alias = item.Alias?.Nome ?? AliasDe(item.Tabela, null);
                var valor = item.TemValor ? " " + Parametro(item.Valor) : string.Empty;
                var conector = string.IsNullOrEmpty(item.Conector) ? string.Empty : item.Conector + " ";

                return $"{conector}{alias}.{item.Campo} {item.Operador}{valor}";
            }).ToList();

            _where = condicoes.Any() ? " where " + string.Join(" ", condicoes) : string.Empty;

            return this;
        }

        /// <summary>
        /// The last parameter of the lambda is the table joined; the ones before it name tables
        /// already in the select, by alias or else by class.
        /// </summary>
        private SqlSelect<T> Join(string tipo, LambdaExpression condicao)
        {
            var novo = condicao.Parameters.Last();
            var aliases = condicao.Parameters.Take(condicao.Parameters.Count - 1)
                                  .ToDictionary(p => p, p => AliasDe(p.Type, p.Name));
            aliases.Add(novo, novo.Name);

            var on = SqlExpression.Traduzir(condicao.Body, aliases, Parametro);

            _tabelas.Add(new Tabela(novo.Type, novo.Name));
            _joins.Add($" {tipo} join {novo.Type.Name} {novo.Name} on {on}");

            return this;
        }

        private string AliasDe(Type tipo, string nome)
        {
            var tabela = _tabelas.FirstOrDefault(t => t.Tipo == tipo && t.Alias == nome) ?? _tabelas.FirstOrDefault(t => t.Tipo == tipo);

            if (tabela == null)
                throw new ArgumentException($"The table {tipo.Name} is not in the select of {typeof(T).Name}.");

            return tabela.Alias;
        }

        private string Parametro(object valor)
        {
            var nome = "p" + _parametros.Count;
            _parametros.Add(nome, SqlExpression.ValorBanco(valor));

            return "@" + nome;
        }

        private class Tabela
        {
            public Tabela(Type tipo, string alias)
            {
                Tipo = tipo;
                Alias = alias;
            }

            public Type Tipo { get; }
            public string Alias { get; }
        }
    }
}
