/*
 * Gathers the ContraVale objects from all result rows and drops repeats that share an Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.ContraVales;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionContraVale : MapperBaseProjection<ContraVale>
    {
        public override IEnumerable<ContraVale> Get(IEnumerable<object[]> allObjs)
        {
            // There is no ToList, so the flattening and grouping run again each time the caller
            // enumerates the result.
            return allObjs.SelectMany(x => x).OfType<ContraVale>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
