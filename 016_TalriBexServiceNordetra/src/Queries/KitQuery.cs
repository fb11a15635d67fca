/*
 * Returns a plain SqlSelect over the stock kit table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class KitQuery : Query<Tb_Est_Kit>
    {
        public override SqlSelect<Tb_Est_Kit> SqlQuery()
        {
                return new SqlSelect<Tb_Est_Kit>("");
        }
    }
}
