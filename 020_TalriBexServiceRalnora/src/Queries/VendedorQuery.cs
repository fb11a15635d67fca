/*
 * Implements Query<T> for Vendedor; each SqlQuery call returns a new SqlSelect<Vendedor> built
 * from a fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class VendedorQuery : Query<Vendedor>
    {
        public override SqlSelect<Vendedor> SqlQuery()
        {
            return new SqlSelect<Vendedor>("");
        }
    }
}
