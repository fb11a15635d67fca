/*
 * Builds one Kits object per distinct kit code from joined rows whose first element is a Kits. A
 * helper mapper extracts the item records from the same rows, and each kit's Itens holds those
 * whose Kit equals its Codigo.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Mappers.Base.Kits;
using TalriBex.ServiceAdmG4.Objects.Kit;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionKit : MapperProjection<Kits>
    {
        private readonly MapperProjectionItemKit _mapperProjectionItemKit;

        public MapperProjectionKit()
        {
            _mapperProjectionItemKit = new MapperProjectionItemKit();
        }

        public override IEnumerable<Kits> Map(IEnumerable<object[]> allObjs)
        {
            var kits = new List<Kits>();

            var itensKits = _mapperProjectionItemKit.Get(allObjs).ToList();

            // Several rows can carry the same kit, so only the first row per code is kept; rows A,
            // A, B give two kits, A and B.
            foreach (var k in allObjs.GroupBy(kit => ((Kits)kit[0]).Codigo).Select(x => x.FirstOrDefault()))
            {
                var kit = k.To<Kits>();

                kit.Itens = itensKits.Where(x => x.Kit == kit.Codigo).ToList();

                kits.Add(kit);
            }

            return kits;
        }
    }
}
