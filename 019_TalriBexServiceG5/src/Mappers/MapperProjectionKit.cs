/*
 * Builds Kit objects from query rows whose first element is a Kit. Only one Kit is kept per Id,
 * and the kit items whose KitId matches it are attached. Kits with no matching items are still
 * returned.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.Kits;
using TalriBex.ServiceG5.Objects.Kits;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionKit : MapperProjection<Kit>
    {
        private readonly MapperProjectionKitItem _mapperProjectionKitItem;

        public MapperProjectionKit() : base()
        {
            _mapperProjectionKitItem = new MapperProjectionKitItem();
        }

        public override IEnumerable<Kit> Map(IEnumerable<object[]> allObjs)
        {
            List<Kit> kits = new List<Kit>();

            IEnumerable<KitItem> itens = this._mapperProjectionKitItem.Get(allObjs);

            foreach (var obj in allObjs.GroupBy(kit => ((Kit)kit[0]).Id).Select(x => x.FirstOrDefault()))
            {
                Kit kit = obj.To<Kit>();

                // Where is deferred, so KitItens is filtered from the items sequence each time it
                // is enumerated.
                kit.KitItens = itens.Where(p => p.KitId == kit.Id);

                kits.Add(kit);
            }

            return kits;
        }
    }
}
