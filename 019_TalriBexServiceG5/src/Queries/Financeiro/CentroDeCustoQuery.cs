/*
 * Builds the CentroDeCusto select as a plain SqlSelect without joins, so only CentroDeCusto data
 * is read.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.CentrosCusto;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Financeiro
{
    public class CentroDeCustoQuery : Query<CentroDeCusto>
    {
        public override SqlSelect<CentroDeCusto> SqlQuery()
        {
            return new SqlSelect<CentroDeCusto>();
        }
    }
}
