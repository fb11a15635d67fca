/*
 * Defines the query for Tb_CtaPag_Baixa rows by overriding SqlQuery from the shared Query base to
 * return a SqlSelect.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class BaixaPagamentoQuery : Query<Tb_CtaPag_Baixa>
{
    public override SqlSelect<Tb_CtaPag_Baixa> SqlQuery()
    {
        return new SqlSelect<Tb_CtaPag_Baixa>("");
    }
}
