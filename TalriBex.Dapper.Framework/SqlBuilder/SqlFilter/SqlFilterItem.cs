/*
 * Holds one where condition exactly as SqlFilterField passes it in; SqlSelect.Where reads it to
 * write "[conector ]alias.campo operador[ @pN]".
 */
using System;

namespace TalriBex.Dapper.Framework.SqlBuilder.SqlFilter
{
    public class SqlFilterItem : ISqlFilterItem
    {
        public SqlFilterItem(string conector, Type tabela, SqlAlias alias, string campo, string operador, bool temValor, object valor)
        {
            Conector = conector;
            Tabela = tabela;
            Alias = alias;
            Campo = campo;
            Operador = operador;
            TemValor = temValor;
            // Kept as given. An enum becomes its number only later, when SqlSelect sends it
            // through SqlExpression.ValorBanco.
            Valor = valor;
        }

        public string Conector { get; }
        public Type Tabela { get; }
        public SqlAlias Alias { get; }
        public string Campo { get; }
        public string Operador { get; }
        public bool TemValor { get; }
        public object Valor { get; }
    }
}
