/*
 * Collapses the Cartao objects spread across mapped result rows into a single list that holds one
 * card per Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Cartoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionCartao : MapperBaseProjection<Cartao>
    {
        public override IEnumerable<Cartao> Get(IEnumerable<object[]> allObjs)
        {
            // The first card seen wins, so two rows both carrying Id 7 give back only the earlier
            // one.
            return allObjs.SelectMany(x => x).OfType<Cartao>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
