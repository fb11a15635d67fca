/*
 * Pulls distinct Municipio objects out of query rows by Id and sets each one's Uf from the objects
 * passed to Map.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Municipios;
using TalriBex.ServiceG5.Objects.Ufs;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Pessoas
{
    public class MapperProjectionMunicipio : MapperBaseProjection<Municipio>
    {
        public override IEnumerable<Municipio> Get(IEnumerable<object[]> allObjs)
        {
            // Groups come out in the order each Id first appears, so rows with Ids 3, 1, 3 yield
            // municipalities 3 then 1.
            return allObjs.SelectMany(x => x).OfType<Municipio>()
                   .GroupBy(x => x.Id)
                   .Select(x => x.FirstOrDefault());
        }

        public override Municipio Map(Municipio municipio, params object[] objects)
        {
            // The Uf is set on the instance that was passed in, and that same object is returned.
            municipio.Uf = objects.To<Uf>();

            return municipio;
        }
    }
}
