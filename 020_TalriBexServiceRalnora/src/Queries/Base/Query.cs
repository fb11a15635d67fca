/*
 * Subclasses supply, through SqlQuery, the SqlSelect<T> for their record type.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServiceRalnora.Queries.Base
{
    public abstract class Query<T>
    {
        public abstract SqlSelect<T> SqlQuery();
    }
}
