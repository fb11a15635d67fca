/*
 * Overrides SqlQuery so that each call returns a new SqlSelect typed to Emitente, built from a
 * constant argument.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceRalnora.Objects.Estoques;
using TalriBex.ServiceRalnora.Queries.Base;

namespace TalriBex.ServiceRalnora.Queries
{
    public class EmitenteQuery : Query<Emitente>
    {
        public override SqlSelect<Emitente> SqlQuery()
        {
            return new SqlSelect<Emitente>("");
        }
    }
}
