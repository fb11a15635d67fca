/*
 * Collects the distinct Cfop objects found anywhere in the query's result rows, keeping the first
 * occurrence of each Id in the order the rows arrive.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Cfops;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais
{
    public class MapperProjectionCfop : MapperProjection<Cfop>
    {
        public override IEnumerable<Cfop> Map(IEnumerable<object[]> allObjs) => allObjs
                    .SelectMany(x => x)
                    .OfType<Cfop>()
                    .GroupBy(x => x.Id)
                    .Select(x => x.FirstOrDefault());
    }
}
