/*
 * Turns query rows into OrigemMercadoria objects, one per Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;

namespace TalriBex.ServiceG5.Mappers.Base.TributacoesEstaduais
{
    public class MapperProjectionOrigemMercadoria : MapperBaseProjection<OrigemMercadoria>
    {

        public override IEnumerable<OrigemMercadoria> Get(IEnumerable<object[]> allObjs)
        {
            // For rows [o1, a], [o1, b], [o2, c] this yields o1 then o2, in the order each Id is
            // first seen.
            return allObjs.SelectMany(x => x).OfType<OrigemMercadoria>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
