/*
 * Builds the Bomba select with left joins to Lacre and BombaBicos by BombaId, so pumps lacking
 * either still return; two lacres and three bico links give six joined rows.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.TanquesBombas;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class BombaQuery : Query<Bomba>
    {
        public override SqlSelect<Bomba> SqlQuery()
        {
            return new SqlSelect<Bomba>()
                .LeftJoin<Bomba, Lacre>((bo, lacre) => bo.Id == lacre.BombaId)
                .LeftJoin<Bomba, BombaBicos>((bo, boBicos) => bo.Id == boBicos.BombaId);
        }
    }
}
