/*
 * Returns a plain SqlSelect over the chart of accounts table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class PlanoContaQuery : Query<Tb_Plano_Contas>
    {
        public override SqlSelect<Tb_Plano_Contas> SqlQuery()
        {
            return new SqlSelect<Tb_Plano_Contas>("");
        }
    }
}
