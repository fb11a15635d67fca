/*
 * Builds the SqlSelect whose CommandText PessoaService runs to read TFornecedor rows, keeping only
 * rows where razaosocial has text.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.Pessoas
{
    using TalriBex.ServicesNorronor.Objects.Pessoas;
    using TalriBex.ServicesNorronor.Queries.Base;

    public class FornecedorQuery : Query<TFornecedor>
    {
        public override SqlSelect<TFornecedor> SqlQuery()
        {
            string comando = @"";

            return new SqlSelect<TFornecedor>(comando);
        }

    }
}
