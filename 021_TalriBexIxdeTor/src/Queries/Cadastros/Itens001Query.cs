/*
 * Supplies the SqlSelect for Itens001. Itens001Service runs its CommandText through QueryAsync for
 * a single object.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class Itens001Query : Query<Itens001>
    {
        public override SqlSelect<Itens001> SqlQuery()
        {
            return new SqlSelect<Itens001>("");
        }
    }
}
