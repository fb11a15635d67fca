/*
 * Selects one of five database engines, numbered 0 to 4 in declaration order, each named by its
 * Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum GerenciadorBancoDeDados
    {
        [Description("Firebird")]
        Firebird,
        [Description("Postgres")]
        Postgres,
        [Description("My SQL")]
        MySql,
        [Description("SQL Server")]
        SqlServer,
        [Description("SqLite")]
        SqLite
    }
}
