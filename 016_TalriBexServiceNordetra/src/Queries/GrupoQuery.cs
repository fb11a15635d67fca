/*
 * Defines the query for Tb_Est_Grupo rows by overriding SqlQuery from the shared Query base to
 * return a SqlSelect.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class GrupoQuery : Query<Tb_Est_Grupo>
{
    public override SqlSelect<Tb_Est_Grupo> SqlQuery()
    {
        return new SqlSelect<Tb_Est_Grupo>("");
    }
}
