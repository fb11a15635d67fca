/*
 * Pulls every MovimentacaoVolume out of the query's object-array rows and returns one per Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoVolume : MapperBaseProjection<MovimentacaoVolume>
    {
        /// <summary>
        /// ToList runs the deduplication once, so later enumerations reuse the same list and
        /// instances.
        /// </summary>
        public override IEnumerable<MovimentacaoVolume> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<MovimentacaoVolume>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault()).ToList();
    }
}
