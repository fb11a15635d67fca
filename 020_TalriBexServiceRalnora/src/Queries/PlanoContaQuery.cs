/*
 * Implements Query<T> for PlaConta; each SqlQuery call returns a new SqlSelect<PlaConta> built
 * from a fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class PlanoContaQuery : Query<PlaConta>
    {
        public override SqlSelect<PlaConta> SqlQuery()
        {
            return new SqlSelect<PlaConta>("");
        }
    }
}
