/*
 * Defines the query for Tb_Est_Identificador rows by overriding SqlQuery from the shared Query
 * base to return a typed SqlSelect.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class EstoqueIdentificadorQuery : Query<Tb_Est_Identificador>
{
    public override SqlSelect<Tb_Est_Identificador> SqlQuery()
    {
        return new SqlSelect<Tb_Est_Identificador>("");
    }
}
