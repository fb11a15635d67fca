/*
 * Supplies the SqlSelect for CliFor rows. PessoaService runs its CommandText through
 * QueryManyAsync.
 */
using TalriBex.IxdeTor.Objects;
using TalriBex.IxdeTor.Queries.Base;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.IxdeTor.Queries.Cadastros
{
    public class CliForQuery : Query<CliFor>
    {
        public override SqlSelect<CliFor> SqlQuery()
        {
            return new SqlSelect<CliFor>("");
        }
    }
}
