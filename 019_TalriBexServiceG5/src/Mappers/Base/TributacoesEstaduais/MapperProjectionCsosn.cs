/*
 * Pulls every Csosn out of the flattened result rows, skipping nulls and objects of other types,
 * and keeps one per Id, the first met, so duplicates produced by joins collapse.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais
{
    public class MapperProjectionCsosn : MapperBaseProjection<Csosn>
    {
        public override IEnumerable<Csosn> Get(IEnumerable<object[]> allObjs) => allObjs
                    .SelectMany(x => x)
                    .OfType<Csosn>()
                    .GroupBy(x => x.Id)                    
                    .Select(x => x.FirstOrDefault());
    }
}
