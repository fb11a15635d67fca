/*
 * Overrides SqlQuery so that each call returns a new SqlSelect typed to Grupos, built from a
 * constant argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class GrupoQuery : Query<Grupos>
    {
        public override SqlSelect<Grupos> SqlQuery()
        {
            return new SqlSelect<Grupos>("");
        }
    }
}
