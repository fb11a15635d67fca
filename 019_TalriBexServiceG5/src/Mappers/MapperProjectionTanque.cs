/*
 * Maps query rows to active tanks, one per tank Id. Each tank gets the pumps that the caller
 * supplied, grouped by tank Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.TanquesBombas;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionTanque : MapperProjection<Tanque>
    {
        private readonly ILookup<int, Bomba> _bombas;

        public MapperProjectionTanque(ILookup<int, Bomba> bombas)
        {
            _bombas = bombas;
        }

        public override IEnumerable<Tanque> Map(IEnumerable<object[]> allObjs)
        {
            var tanques = new List<Tanque>();

            // Inactive tanks are dropped before grouping. For each Id, the first remaining row is
            // the one converted.
            foreach (var tanqueTemp in allObjs.Where(tanque => ((Tanque) tanque[0]).Ativo).GroupBy(tanqueTemp => ((Tanque)tanqueTemp[0]).Id).Select(x => x.FirstOrDefault()))
            {
                var tanque = tanqueTemp.To<Tanque>();
                // An ILookup returns an empty sequence for a missing key, so a tank with no pumps
                // gets an empty list instead of an error.
                tanque.Bombas = _bombas[tanque.Id].ToList();

                tanques.Add(tanque);
            }    

            return tanques;
        }
    }
}
