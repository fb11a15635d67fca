/*
 * Supplies the SqlSelect for Receber. ReceberService runs its CommandText through QueryAsync for a
 * single object.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class ReceberQuery : Query<Receber>
    {
        public override SqlSelect<Receber> SqlQuery()
        {
            return new SqlSelect<Receber>("");
        }
    }
}
