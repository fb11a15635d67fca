/*
 * Builds the Emitente select as a bare SqlSelect with no joins, reading only Emitente itself.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class EmitenteQuery : Query<Emitente>
    {
        public override SqlSelect<Emitente> SqlQuery()
        {
            return new SqlSelect<Emitente>();
        }
    }
}
