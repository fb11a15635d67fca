/*
 * Selects UnidadeMedida with no joins and no filter here, so inactive units are returned as well.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.UnidadesMedida;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    using Base;
    public class UnidadeMedidaQuery : Query<UnidadeMedida>
    {
        public override SqlSelect<UnidadeMedida> SqlQuery()
        {
            return new SqlSelect<UnidadeMedida>();
        }
    }
}
