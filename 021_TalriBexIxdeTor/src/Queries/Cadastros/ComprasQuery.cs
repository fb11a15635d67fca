/*
 * Supplies the SqlSelect for Compras. ComprasService runs its CommandText through QueryAsync for a
 * single object.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class ComprasQuery : Query<Compras>
    {
        public override SqlSelect<Compras> SqlQuery()
        {
            return new SqlSelect<Compras>("");
        }
    }
}
