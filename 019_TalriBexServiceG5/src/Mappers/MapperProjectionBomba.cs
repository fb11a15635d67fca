/*
 * Builds Bomba objects from joined result rows and attaches each pump's Bicos and Lacres. The two
 * child mappers read the same rows first, and their results are indexed by BombaId. Each distinct
 * pump Id is then converted once and given its matching lists.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.Bombas;
using TalriBex.ServiceG5.Objects.TanquesBombas;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionBomba : MapperProjection<Bomba>
    {
        private readonly MapperProjectionBombaBico _mapperProjectionBombaBico;
        private readonly MapperProjectionLacre _mapperProjectionLacre;

        public MapperProjectionBomba()
        {
            _mapperProjectionBombaBico = new MapperProjectionBombaBico();
            _mapperProjectionLacre = new MapperProjectionLacre();
        }

        public override IEnumerable<Bomba> Map(IEnumerable<object[]> allObjs)
        {
            var allNovo = new List<Bomba>();

            // The lookups are built once before the loop, so each pump's children are found by key
            // instead of rescanning the rows. A missing key gives an empty list, never null.
            var bicoLookup = _mapperProjectionBombaBico.Get(allObjs).ToLookup(b => b.BombaId);
            var lacreLookup = _mapperProjectionLacre.Get(allObjs).ToLookup(b => b.BombaId);

            // Rows are grouped by the Id of the first column and the first row of each group is
            // kept. The cast throws if that column is not a Bomba.
            var grades = allObjs.GroupBy(bomba => ((Bomba)bomba[0]).Id).Select(x => x.FirstOrDefault());
            foreach (var grade in grades)
            {
                var novaBomba = grade.To<Bomba>();

                novaBomba.Bicos = bicoLookup[novaBomba.Id].ToList();
                novaBomba.Lacres = lacreLookup[novaBomba.Id].ToList();

                allNovo.Add(novaBomba);
            }

            return allNovo;
        }
    }
}
