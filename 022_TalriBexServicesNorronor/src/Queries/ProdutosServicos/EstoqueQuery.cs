/*
 * Builds the SqlSelect whose CommandText EstoqueService runs to load TEstoque rows; that service
 * drops rows whose produto is null or empty.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.ProdutosServicos
{
    using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
    using TalriBex.ServicesNorronor.Queries.Base;

    public class EstoqueQuery : Query<TEstoque>
    {
        public override SqlSelect<TEstoque> SqlQuery()
        {
            string comando = @"";

            return new SqlSelect<TEstoque>(comando);
        }

    }
}
