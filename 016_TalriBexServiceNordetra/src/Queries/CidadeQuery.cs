/*
 * Returns a plain SqlSelect over the system city table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class CidadeQuery : Query<Tb_Cidade_Sis>
    {
        public override SqlSelect<Tb_Cidade_Sis> SqlQuery()
        {
            return new SqlSelect<Tb_Cidade_Sis>("");
            
        }
    }
}
