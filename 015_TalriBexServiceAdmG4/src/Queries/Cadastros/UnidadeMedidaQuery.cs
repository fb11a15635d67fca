/*
 * Query<Unidades> implementation that returns a fresh SqlSelect<Unidades>, with no join, filter or
 * ordering added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;
using TalriBex.ServiceAdmG4.Queries.Base;

namespace TalriBex.ServiceAdmG4.Queries.Cadastros
{
    public class UnidadeMedidaQuery : Query<Unidades>
    {
        public override SqlSelect<Unidades> SqlQuery()
        {
            var query = new SqlSelect<Unidades>("");
            return query;
        }
    }
}
