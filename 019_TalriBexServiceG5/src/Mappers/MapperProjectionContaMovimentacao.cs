/*
 * Collects every ContaMovimentacao found in any column of the rows and keeps the first one per Id,
 * in first-seen order. The sequence is deferred, so it runs again on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ContaMovimentacoes;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionContaMovimentacao : MapperProjection<ContaMovimentacao>
    {
        public override IEnumerable<ContaMovimentacao> Map(IEnumerable<object[]> allObjs)
        {
            return allObjs
                .SelectMany(x => x)
                .OfType<ContaMovimentacao>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }
    }
}
