/*
 * Base for query classes: each subclass returns a SqlSelect describing its joins.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServiceG5.Queries.Base
{
    public abstract class Query<T>
    {
        public abstract SqlSelect<T> SqlQuery();
    }
}
