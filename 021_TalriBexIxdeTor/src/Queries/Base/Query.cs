/*
 * Base for the query classes: each subclass returns the SqlSelect whose CommandText a service
 * executes.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Base
{
    public abstract class Query<T>
    {
        public abstract SqlSelect<T> SqlQuery();
    }
}
