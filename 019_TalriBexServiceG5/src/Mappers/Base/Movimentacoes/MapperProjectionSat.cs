/*
 * Reduces the object-array rows to distinct Sat instances by Id, with the first occurrence
 * winning.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Sats;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionSat : MapperBaseProjection<Sat>
    {
        /// <summary>
        /// This returns a deferred query, and an empty input yields an empty sequence.
        /// </summary>
        public override IEnumerable<Sat> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<Sat>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
    }
}
