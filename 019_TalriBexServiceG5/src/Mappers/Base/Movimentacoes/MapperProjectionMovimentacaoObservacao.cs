/*
 * Gathers the MovimentacaoObservacao objects from all mapped rows and keeps only one for each Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoObservacao : MapperBaseProjection<MovimentacaoObservacao>
    {
        public override IEnumerable<MovimentacaoObservacao> Get(IEnumerable<object[]> allObjs)
        {
            // Without ToList the query is deferred, so the flattening and grouping run again on
            // each enumeration.
            return allObjs
                .SelectMany(x => x)
                .OfType<MovimentacaoObservacao>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }
    }
}
