/*
 * Builds the SqlSelect whose CommandText CfopService runs to load TCfop rows, of which only those
 * with a positive CodigoCfop are kept.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.ProdutosServicos
{
    using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
    using TalriBex.ServicesNorronor.Queries.Base;

    public class CfopQuery : Query<TCfop>
    {
        public override SqlSelect<TCfop> SqlQuery()
        {
            string comando = @"";

            return new SqlSelect<TCfop>(comando);
        }

    }
}
