/*
 * Supplies the SqlSelect for Estoque rows. EstoqueService runs its CommandText through
 * QueryManyAsync before filtering.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class EstoqueQuery : Query<Estoque>
    {
        public override SqlSelect<Estoque> SqlQuery()
        {
            return new SqlSelect<Estoque>("");
        }
    }
}
