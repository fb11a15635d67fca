/*
 * Base for query classes, each of which supplies the SqlSelect used to read rows of type T.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesSic.Queries.Base
{
	public abstract class Query<T>
	{
		public abstract SqlSelect<T> SqlQuery();
	}
}
