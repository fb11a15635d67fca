/*
 * Returns a plain SqlSelect over the accounts receivable table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class RecebimentoQuery : Query<Tb_Conta_Receber>
    {
        public override SqlSelect<Tb_Conta_Receber> SqlQuery()
        {
            return new SqlSelect<Tb_Conta_Receber>("");
        }
    }
}
