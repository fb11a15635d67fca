/*
 * Reads a Promocao with its PromocaoItem rows through an inner join on PromocaoId, so a promotion
 * without items yields no row.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Promocoes;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class PromocaoQuery : Query<Promocao>
    {
        public override SqlSelect<Promocao> SqlQuery()
            => new SqlSelect<Promocao>("")
                .InnerJoin<Promocao, PromocaoItem>((pr, prItem) => pr.Id == prItem.PromocaoId);
    }
}
