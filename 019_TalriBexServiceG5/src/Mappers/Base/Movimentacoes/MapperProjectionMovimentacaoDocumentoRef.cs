/*
 * Collects the distinct MovimentacaoDocumentoRef objects, one per Id, from all mapped rows.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoDocumentoRef : MapperBaseProjection<MovimentacaoDocumentoRef>
    {
        public override IEnumerable<MovimentacaoDocumentoRef> Get(IEnumerable<object[]> allObjs)
        {
            // ToList runs the query once here, so the caller gets a fixed list rather than a
            // query.
            return allObjs.SelectMany(x => x).OfType<MovimentacaoDocumentoRef>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
