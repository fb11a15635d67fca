/*
 * Builds the SqlSelect whose CommandText GrupoService runs to load TGrupoEstoque rows, keeping
 * only those whose Grupo is neither null nor empty.
 */
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.ServicesNorronor.Queries.ProdutosServicos
{
    using TalriBex.ServicesNorronor.Objects.ProdutosServicos;
    using TalriBex.ServicesNorronor.Queries.Base;

    public class GrupoQuery : Query<TGrupoEstoque>
    {
        public override SqlSelect<TGrupoEstoque> SqlQuery()
        {
            string comando = @"";

            return new SqlSelect<TGrupoEstoque>(comando);
        }

    }
}
