/*
 * Implements Query<T> for TriIcms; each SqlQuery call returns a new SqlSelect<TriIcms> built from
 * a fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class TriIcmsQuery : Query<TriIcms>
    {
        public override SqlSelect<TriIcms> SqlQuery()
        {
            return new SqlSelect<TriIcms>("");
        }
    }
}
