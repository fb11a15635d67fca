/*
 * Implements Query<T> for SerTecnico; each SqlQuery call returns a new SqlSelect<SerTecnico> built
 * from a fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Pessoas;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class SerTecnicoQuery : Query<SerTecnico>
    {
        public override SqlSelect<SerTecnico> SqlQuery()
        {
            return new SqlSelect<SerTecnico>("");
        }
    }
}
