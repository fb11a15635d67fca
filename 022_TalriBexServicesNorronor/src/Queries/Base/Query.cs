/*
 * Base type for classes that each supply one SqlSelect for their row type T.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.Base
{
    public abstract class Query<T>
    {
        public abstract SqlSelect<T> SqlQuery();
    }
}
