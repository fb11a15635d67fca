/*
 * Picks distinct Endereco objects out of query rows by Id, and fills in each address's Municipio
 * and Pais from the objects handed to Map.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Municipios;
using TalriBex.ServiceG5.Objects.Paises;
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;


namespace TalriBex.ServiceG5.Mappers.Base.Pessoas
{
    public class MapperProjectionEndereco : MapperBaseProjection<Endereco>
    {
        public override IEnumerable<Endereco> Get(IEnumerable<object[]> allObjs)
        {
            // The first Endereco seen for an Id wins and later ones with that Id are dropped; the
            // query runs only when the result is enumerated.
            return allObjs.SelectMany(x => x).OfType<Endereco>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault());
        }
        public override Endereco Map(Endereco endereco, params object[] objects)
        {
            // Municipio and Pais are looked up separately in the same objects array, and the
            // passed-in instance is returned rather than a copy.
            endereco.Municipio = objects.To<Municipio>();
            endereco.Pais = objects.To<Pais>();

            return endereco;
        }
    }
}
