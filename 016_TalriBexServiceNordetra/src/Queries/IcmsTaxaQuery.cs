/*
 * Defines the query for Tb_Taxa_Uf rows; TributacaoEstadualService runs its CommandText through
 * QueryManyAsync to get the tax rates.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceNordetra.Objects.Estoques;
using TalriBex.ServiceNordetra.Queries.Base;

namespace TalriBex.ServiceNordetra.Queries;

public class IcmsTaxaQuery : Query<Tb_Taxa_Uf>
{
    public override SqlSelect<Tb_Taxa_Uf> SqlQuery()
    {
        return new SqlSelect<Tb_Taxa_Uf>("");
    }
}
