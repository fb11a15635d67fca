/*
 * Extracts FarmaciaMedicamento objects from every row and deduplicates them by Id, keeping the
 * first; for example, rows holding Ids 3, 3, 7 give two items, 3 then 7.
 */
namespace TalriBex.ServiceG5.Mappers.Base.FarmaciasPopulares
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.ServiceG5.Objects.FarmaciaPopular;
    using System.Collections.Generic;
    using System.Linq;

    public class MapperProjectionMedicamento : MapperBaseProjection<FarmaciaMedicamento>
    {
        public override IEnumerable<FarmaciaMedicamento> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<FarmaciaMedicamento>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
