/*
 * Supplies the Emitente query as a bare SqlSelect<Emitente>, created anew on each call with no
 * joins or filters.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.Pessoas;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class EmitenteQuery : Query<Emitente>
    {
        public override SqlSelect<Emitente> SqlQuery()
        {
            var query = new SqlSelect<Emitente>("");
            return query;
        }
    }
}
