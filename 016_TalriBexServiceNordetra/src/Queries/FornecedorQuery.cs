/*
 * Returns a plain SqlSelect over the supplier table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class FornecedorQuery : Query<Tb_Fornecedor>
    {
        public override SqlSelect<Tb_Fornecedor> SqlQuery()
        {
            return new SqlSelect<Tb_Fornecedor>("");
        }
    }
}
