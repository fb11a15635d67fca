/*
 * Overrides SqlQuery so that each call returns a new SqlSelect typed to Cest, built from a
 * constant argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class CestQuery : Query<Cest>
    {
        public override SqlSelect<Cest> SqlQuery()
        {
            return new SqlSelect<Cest>("");
        }
    }
}
