/*
 * Financial Pagar query: SqlQuery hands back a new SqlSelect<Pagar> on each call, with no clauses
 * of its own.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Financeiros
{
    public class PagarQuery : Query<Pagar>
    {
        public override SqlSelect<Pagar> SqlQuery()
        {
            var query = new SqlSelect<Pagar>("");
            return query;
        }
    }
}
