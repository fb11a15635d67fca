/*
 * Defines the query for Tb_Emitente rows by overriding SqlQuery from the shared Query base to
 * return a SqlSelect.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class EmitenteQuery : Query<Tb_Emitente>
{
    public override SqlSelect<Tb_Emitente> SqlQuery()
    {
        return new SqlSelect<Tb_Emitente>("");
    }
}
