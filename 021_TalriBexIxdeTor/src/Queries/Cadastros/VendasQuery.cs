/*
 * Supplies the SqlSelect for Vendas. VendasService runs its CommandText through QueryAsync for a
 * single object.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class VendasQuery : Query<Vendas>
    {
        public override SqlSelect<Vendas> SqlQuery()
        {
            return new SqlSelect<Vendas>("");
        }
    }
}
