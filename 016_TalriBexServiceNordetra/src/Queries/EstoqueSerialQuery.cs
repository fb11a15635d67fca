/*
 * Defines the query for Tb_Est_Serial rows by overriding SqlQuery from the shared Query base to
 * return a SqlSelect.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class EstoqueSerialQuery : Query<Tb_Est_Serial>
{
    public override SqlSelect<Tb_Est_Serial> SqlQuery()
    {
        return new SqlSelect<Tb_Est_Serial>("");
    }
}
