/*
 * Turns flattened query rows into distinct Documento objects, then gives each one the Uf found
 * among the objects passed to Map.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Objects.Ufs;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Pessoas
{
    public class MapperProjectionDocumento : MapperBaseProjection<Documento>
    {
        public override IEnumerable<Documento> Get(IEnumerable<object[]> allObjs)
        {
            // The rows are flattened and reduced to Documento instances, and the first one seen
            // for each Id is kept; Ids 5, 5, 7 in that order yield two documents, 5 then 7.
            return allObjs.SelectMany(x => x).OfType<Documento>()
                         .GroupBy(x => x.Id)
                         .Select(x => x.FirstOrDefault());
        }

        public override Documento Map(Documento documento, params object[] objects)
        {
            // The same instance is changed and returned, so the caller's reference already carries
            // the Uf.
            documento.Uf = objects.To<Uf>();

            return documento;
        }
    }
}
