/*
 * Builds the SqlSelect whose CommandText UnidadeMedidaService runs to load TUnidadeMedida rows,
 * which that service caches without any filtering.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.ProdutosServicos
{
    using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
    using TalriBex.ServicesNorronor.Queries.Base;

    public class UnidadeMedidaQuery : Query<TUnidadeMedida>
    {
        public override SqlSelect<TUnidadeMedida> SqlQuery()
        {
            string comando = @"";

            return new SqlSelect<TUnidadeMedida>(comando);
        }

    }
}
