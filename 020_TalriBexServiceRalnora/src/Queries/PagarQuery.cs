/*
 * Implements Query<T> for Pagar; each SqlQuery call returns a new SqlSelect<Pagar> built from a
 * fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class PagarQuery : Query<Pagar>
    {
        public override SqlSelect<Pagar> SqlQuery()
        {
            return new SqlSelect<Pagar>("");
        }
    }
}
