/*
 * Overrides SqlQuery so that each call returns a new SqlSelect typed to Enq_Ipi, built from a
 * constant argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class EnqIpiQuery : Query<Enq_Ipi>
    {
        public override SqlSelect<Enq_Ipi> SqlQuery()
        {
            return new SqlSelect<Enq_Ipi>("");
        }
    }
}
