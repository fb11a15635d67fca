/*
 * Overrides SqlQuery so that each call returns a new SqlSelect typed to Estoque, built from a
 * constant argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class EstoqueQuery : Query<Estoque>
    {
        public override SqlSelect<Estoque> SqlQuery()
        {
            return new SqlSelect<Estoque>("");
        }
    }
}
