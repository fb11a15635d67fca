/*
 * Overrides SqlQuery so that each call returns a fresh SqlSelect typed to CtoCusto, built from a
 * constant argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class CentroCustoQuery : Query<CtoCusto>
    {
        public override SqlSelect<CtoCusto> SqlQuery()
        {
            return new SqlSelect<CtoCusto>("");
        }
    }
}
