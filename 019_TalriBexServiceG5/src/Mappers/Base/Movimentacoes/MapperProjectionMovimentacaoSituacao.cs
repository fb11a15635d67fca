/*
 * Flattens query rows, keeps only MovimentacaoSituacao instances and returns one per Id, the first
 * encountered, as an already evaluated list rather than a deferred query.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoSituacao : MapperBaseProjection<MovimentacaoSituacao>
    {
        public override IEnumerable<MovimentacaoSituacao> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoSituacao>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
