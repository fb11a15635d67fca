/*
 * Defines the query for Tb_Est_Servico rows by overriding SqlQuery from the shared Query base to
 * return a SqlSelect.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class EstoqueServicoQuery : Query<Tb_Est_Servico>
{
    public override SqlSelect<Tb_Est_Servico> SqlQuery()
    {
        return new SqlSelect<Tb_Est_Servico>("");
    }
}
