/*
 * Reduces query rows to distinct TipoEmissao objects, keeping one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Bancos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionTipoEmissao : MapperBaseProjection<TipoEmissao>
    {
        public override IEnumerable<TipoEmissao> Get(IEnumerable<object[]> allObjs)
        {
            // Keeps the first instance met for each Id; nulls and other types are skipped.
            return allObjs.SelectMany(x => x).OfType<TipoEmissao>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
