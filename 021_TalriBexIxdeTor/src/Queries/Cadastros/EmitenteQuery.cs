/*
 * Supplies the SqlSelect for Emitente. EmitenteService runs its CommandText through QueryAsync for
 * a single object.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class EmitenteQuery : Query<Emitente>
    {
        public override SqlSelect<Emitente> SqlQuery()
        {
            return new SqlSelect<Emitente>("");
        }
    }
}
