/*
 * Extracts NaturezaOperacao instances from the object-array rows and keeps one per Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.NaturezasOperacao;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionNaturezaOperacao : MapperBaseProjection<NaturezaOperacao>
    {
        /// <summary>
        /// Example: rows [[a(Id 5)], [b(Id 5), c(Id 7)]] yield a, then c, ordered by each Id's
        /// first appearance.
        /// </summary>
        public override IEnumerable<NaturezaOperacao> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<NaturezaOperacao>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
    }
}
