/*
 * Builds the PlanoConta select for the financial queries as a plain SqlSelect<PlanoConta>, with no
 * join or filter added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.PlanoContas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Financeiros
{
    public class PlanoContaQuery : Query<PlanoConta>
    {
        public override SqlSelect<PlanoConta> SqlQuery()
        {
            var query = new SqlSelect<PlanoConta>("");
            return query;
        }
    }
}
