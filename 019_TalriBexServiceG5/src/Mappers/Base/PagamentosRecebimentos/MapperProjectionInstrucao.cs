/*
 * Reduces query rows to distinct Instrucao objects, one per Id.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Bancos;
using TalriBex.ServiceG5.Objects.Contas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionInstrucao : MapperBaseProjection<Instrucao>
    {
        public override IEnumerable<Instrucao> Get(IEnumerable<object[]> allObjs)
        {
            // Nulls and other types are dropped. For repeated Ids, the first instance in row order
            // is kept, and the query is deferred.
            return allObjs.SelectMany(x => x).OfType<Instrucao>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
