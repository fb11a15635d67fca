/*
 * Base for query objects; each subclass returns a SqlSelect builder for its table type.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServiceNordetra.Queries.Base
{
    public abstract class Query<T>
    {
        public abstract SqlSelect<T> SqlQuery();
    }
}
