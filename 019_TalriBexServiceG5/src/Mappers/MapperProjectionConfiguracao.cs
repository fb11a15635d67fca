/*
 * Gathers every Configuracoes object from any column of the rows, skips those whose Valor is null
 * or empty, and keeps the first remaining one per Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ConfiguracoesG5;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionConfiguracao : MapperProjection<Configuracoes>
    {
        public override IEnumerable<Configuracoes> Map(IEnumerable<object[]> allObjs)
        {
            // The result is not materialised, so it is recomputed on each enumeration. Filtering
            // before grouping keeps an Id when a later copy of it has a Valor.
            return allObjs
                .SelectMany(x => x)
                .OfType<Configuracoes>()
                .Where(x => !string.IsNullOrEmpty(x.Valor))
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }
    }
}
