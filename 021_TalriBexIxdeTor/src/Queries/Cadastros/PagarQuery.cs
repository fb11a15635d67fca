/*
 * Supplies the SqlSelect for Pagar. PagarService runs its CommandText through QueryAsync for a
 * single object.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class PagarQuery : Query<Pagar>
    {
        public override SqlSelect<Pagar> SqlQuery()
        {
            return new SqlSelect<Pagar>("");
        }
    }
}
