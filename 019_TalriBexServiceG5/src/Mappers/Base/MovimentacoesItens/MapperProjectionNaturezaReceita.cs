/*
 * Picks the NaturezaReceita objects out of every row, removes duplicates by Id keeping the first
 * one seen, and returns them as an already built list.
 */
namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;
    using System.Collections.Generic;
    using System.Linq;

    public class MapperProjectionNaturezaReceita : MapperBaseProjection<NaturezaReceita>
    {
        public override IEnumerable<NaturezaReceita> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<NaturezaReceita>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
