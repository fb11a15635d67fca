/*
 * Abstract base through which each query class returns its typed SqlSelect builder.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServiceAdmG4.Queries.Base
{
    public abstract class Query<T>
    {
        public abstract SqlSelect<T> SqlQuery();
    }
}
