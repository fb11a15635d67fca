/*
 * Picks the MovimentacaoNfp objects out of all mapped rows and keeps a single one for each Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoNfp : MapperBaseProjection<MovimentacaoNfp>
    {
        public override IEnumerable<MovimentacaoNfp> Get(IEnumerable<object[]> allObjs)
        {
            // ToList materializes the result, and the first object seen for each Id is the one
            // kept.
            return allObjs
                .SelectMany(x => x)
                .OfType<MovimentacaoNfp>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault())
                .ToList();
        }
    }
}
