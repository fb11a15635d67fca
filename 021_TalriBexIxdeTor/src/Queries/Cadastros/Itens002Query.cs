/*
 * Supplies the SqlSelect for Itens002. Itens002Service runs its CommandText through QueryAsync for
 * a single object.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class Itens002Query : Query<Itens002>
    {
        public override SqlSelect<Itens002> SqlQuery()
        {
            return new SqlSelect<Itens002>("");
        }
    }
}
