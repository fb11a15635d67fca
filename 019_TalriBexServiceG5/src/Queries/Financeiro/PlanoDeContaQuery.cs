/*
 * Builds the PlanoDeConta select as a plain SqlSelect without joins, so only PlanoDeConta data is
 * read.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.PlanosConta;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Financeiro
{
    public class PlanoDeContaQuery : Query<PlanoDeConta>
    {
        public override SqlSelect<PlanoDeConta> SqlQuery()
        {
            return new SqlSelect<PlanoDeConta>();
        }
    }
}
