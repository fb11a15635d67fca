/*
 * Reduces query rows to distinct Carteira objects, keeping one instance per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Bancos;
using TalriBex.ServiceG5.Objects.Contas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionCarteira : MapperBaseProjection<Carteira>
    {
        public override IEnumerable<Carteira> Get(IEnumerable<object[]> allObjs)
        {
            // Entries of other types and nulls are skipped. Among several instances with the same
            // Id, the first one met is kept.
            return allObjs.SelectMany(x => x).OfType<Carteira>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
