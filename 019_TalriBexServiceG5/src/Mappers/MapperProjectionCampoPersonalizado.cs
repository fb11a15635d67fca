/*
 * Flattens every value of every row, keeps the CampoPersonalizado instances, takes the first one
 * seen for each Id, and drops any whose Descricao is null or empty.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.CamposPersonalizados;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionCampoPersonalizado : MapperProjection<CampoPersonalizado>
    {
        public override IEnumerable<CampoPersonalizado> Map(IEnumerable<object[]> allObjs) =>
            allObjs.SelectMany(x => x)?.OfType<CampoPersonalizado>()
            .GroupBy(x => x.Id)
            .Select(x => x.FirstOrDefault())
            .Where(x => !string.IsNullOrEmpty(x?.Descricao));
    }
}
