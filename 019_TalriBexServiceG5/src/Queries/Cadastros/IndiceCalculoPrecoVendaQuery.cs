/*
 * Builds the IndiceCalculoPrecoDeVenda select with no joins, handing the SqlSelect constructor the
 * string "indcalc", the same one the cost-price index query passes.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeVenda;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class IndiceCalculoPrecoVendaQuery : Query<IndiceCalculoPrecoDeVenda>
    {
        public override SqlSelect<IndiceCalculoPrecoDeVenda> SqlQuery()
        {
            return new SqlSelect<IndiceCalculoPrecoDeVenda>("indcalc");
        }
    }
}
