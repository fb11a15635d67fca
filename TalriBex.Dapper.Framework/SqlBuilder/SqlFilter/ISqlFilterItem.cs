using System;

namespace TalriBex.Dapper.Framework.SqlBuilder.SqlFilter
{
    /// <summary>
    /// One condition of a where clause: "[and] table.column operator [value]". The value goes to
    /// the database as a parameter, never inside the SQL text.
    /// </summary>
    public interface ISqlFilterItem
    {
        string Conector { get; }
        Type Tabela { get; }
        SqlAlias Alias { get; }
        string Campo { get; }
        string Operador { get; }
        bool TemValor { get; }
        object Valor { get; }
    }
}
