/*
 * Reads each Tanque with its Bomba rows, matched on TanqueId; the left join still returns a Tanque
 * that has no Bomba.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.TanquesBombas;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class TanqueQuery : Query<Tanque>
    {
        public override SqlSelect<Tanque> SqlQuery()
            => new SqlSelect<Tanque>("")
                .LeftJoin<Tanque, Bomba>((ta, bomba) => ta.Id == bomba.TanqueId);
    }
}
