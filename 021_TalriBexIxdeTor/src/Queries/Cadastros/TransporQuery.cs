/*
 * Supplies the SqlSelect for Transpor rows. PessoaService runs its CommandText through
 * QueryManyAsync alongside the CliFor rows.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class TransporQuery : Query<Transpor>
    {
        public override SqlSelect<Transpor> SqlQuery()
        {
            return new SqlSelect<Transpor>("");
        }
    }
}
