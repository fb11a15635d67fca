/*
 * Defines the query for Tb_Estoque rows by overriding SqlQuery from the shared Query base to
 * return a SqlSelect.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class EstoqueQuery : Query<Tb_Estoque>
{
    public override SqlSelect<Tb_Estoque> SqlQuery()
    {
        return new SqlSelect<Tb_Estoque>("");
    }
}
