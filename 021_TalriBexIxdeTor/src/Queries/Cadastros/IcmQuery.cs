/*
 * Supplies the SqlSelect for Icm rows. TributacaoEstadualService runs its CommandText through
 * QueryManyAsync.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class IcmQuery : Query<Icm>
    {
        public override SqlSelect<Icm> SqlQuery()
        {
            return new SqlSelect<Icm>("");
        }
    }
}
