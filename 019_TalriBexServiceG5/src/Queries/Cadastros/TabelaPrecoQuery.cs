/*
 * Reads a TabelaPreco with its TabelaPrecoItem rows through an inner join on TabelaPrecoId, so a
 * table without items yields no row.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.TabelasPreco;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class TabelaPrecoQuery : Query<TabelaPreco>
    {
        public override SqlSelect<TabelaPreco> SqlQuery()
            => new SqlSelect<TabelaPreco>("")
                .InnerJoin<TabelaPreco, TabelaPrecoItem>((ta, taItem) => ta.Id == taItem.TabelaPrecoId);
    }
}
