/*
 * Picks distinct Veiculo objects out of query rows by Id and assigns each vehicle's Uf from the
 * objects given to Map.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Objects.Ufs;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Pessoas
{
    public class MapperProjectionVeiculo : MapperBaseProjection<Veiculo>
    {
        public override IEnumerable<Veiculo> Get(IEnumerable<object[]> allObjs)
        {
            // If two rows carry vehicles with Id 9, only the first of them appears in the result.
            return allObjs.SelectMany(x => x).OfType<Veiculo>()
                       .GroupBy(x => x.Id)
                       .Select(x => x.FirstOrDefault());
        }

        public override Veiculo Map(Veiculo veiculo, params object[] objects)
        {
            // Map changes the passed-in Veiculo and returns that same object.
            veiculo.Uf = objects.To<Uf>();

            return veiculo;
        }
    }
}
