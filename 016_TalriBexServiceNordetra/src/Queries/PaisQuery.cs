/*
 * Returns a plain SqlSelect over the system country table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class PaisQuery : Query<Tb_Pais_Sis>
    {
        public override SqlSelect<Tb_Pais_Sis> SqlQuery()
        {
            return new SqlSelect<Tb_Pais_Sis>("");
        }
    }
}
