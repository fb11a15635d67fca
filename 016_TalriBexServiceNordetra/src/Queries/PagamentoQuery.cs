/*
 * Returns a plain SqlSelect over the accounts payable table, with no joins or filters added.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries
{
    public class PagamentoQuery : Query<Tb_Conta_Pagar>
    {
        public override SqlSelect<Tb_Conta_Pagar> SqlQuery()
        {
            return new SqlSelect<Tb_Conta_Pagar>("");
        }
    }
}
