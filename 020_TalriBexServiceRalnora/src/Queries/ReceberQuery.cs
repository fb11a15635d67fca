/*
 * Implements Query<T> for Receber; each SqlQuery call returns a new SqlSelect<Receber> built from
 * a fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class ReceberQuery : Query<Receber>
    {
        public override SqlSelect<Receber> SqlQuery()
        {
            return new SqlSelect<Receber>("");
        }
    }
}
