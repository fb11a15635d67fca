/*
 * Returns a plain SqlSelect over the unit of measure table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class UnidadeMedidaQuery : Query<Tb_Uni_Medida>
    {
        public override SqlSelect<Tb_Uni_Medida> SqlQuery()
        {
            return new SqlSelect<Tb_Uni_Medida>("");
        }
    }
}
