/*
 * Converts the first element of each row into a RegistroR02, then fills its NumeroSequencial by
 * matching it against the RegistroR01 collection supplied to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.RegistrosRz;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionRegistroR02 : MapperProjection<RegistroR02>
    {
        private readonly IEnumerable<RegistroR01> _registros01;

        public MapperProjectionRegistroR02(IEnumerable<RegistroR01> registros01)
        {
            _registros01 = registros01;
        }

        public override IEnumerable<RegistroR02> Map(IEnumerable<object[]> allObjs)
        {
            var registros02 = allObjs.Select(x => x.FirstOrDefault())
                                     .Select(objs => objs.To<RegistroR02>())
                                     .ToList();

            foreach (var registroR02 in registros02)
            {
                // Takes the NumeroSequencial of the first R01 whose NumeroFabricacao equals this
                // record's, or 1 when none matches; for example, a matching R01 with sequence 3
                // gives 3. The R01 collection is enumerated again for each R02.
                registroR02.NumeroSequencial = _registros01.FirstOrDefault(f => f.NumeroFabricacao == registroR02.NumeroFabricacao)?.NumeroSequencial ?? 1;
            }

            return registros02;
        }
    }
}
