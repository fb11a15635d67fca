/*
 * Implements Query<T> for Transporte; each SqlQuery call returns a new SqlSelect<Transporte> built
 * from a fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class TransporteQuery : Query<Transporte>
    {
        public override SqlSelect<Transporte> SqlQuery()
        {
            return new SqlSelect<Transporte>("");
        }
    }
}
