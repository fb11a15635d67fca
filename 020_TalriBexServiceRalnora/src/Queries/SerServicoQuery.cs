/*
 * Implements Query<T> for SerServicos; each SqlQuery call returns a new SqlSelect<SerServicos>
 * built from a fixed text argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class SerServicoQuery : Query<SerServicos>
    {
        public override SqlSelect<SerServicos> SqlQuery()
        {
            return new SqlSelect<SerServicos>("");
        }
    }
}
