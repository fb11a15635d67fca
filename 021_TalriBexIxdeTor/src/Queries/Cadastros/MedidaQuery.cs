/*
 * Supplies the SqlSelect for Medida rows. UnidadeMedidaService runs its CommandText through
 * QueryManyAsync.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class MedidaQuery : Query<Medida>
    {
        public override SqlSelect<Medida> SqlQuery()
        {
            return new SqlSelect<Medida>("");
        }
    }
}
