/*
 * Returns a plain SqlSelect over the client extra-address table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class ClienteEnderecoQuery : Query<Tb_Cli_End_Cmpl>
    {
        public override SqlSelect<Tb_Cli_End_Cmpl> SqlQuery()
        {
            return new SqlSelect<Tb_Cli_End_Cmpl>("");
        }
    }
}
