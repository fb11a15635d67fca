/*
 * Builds the IndiceCalculoPrecoDeCusto select with no joins, handing the SqlSelect constructor the
 * string "indcalc", the same one the sale-price index query passes.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeCusto;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class IndiceCalculoPrecoCustoQuery : Query<IndiceCalculoPrecoDeCusto>
    {
        public override SqlSelect<IndiceCalculoPrecoDeCusto> SqlQuery()
        {
            return new SqlSelect<IndiceCalculoPrecoDeCusto>("indcalc");
        }
    }
}
