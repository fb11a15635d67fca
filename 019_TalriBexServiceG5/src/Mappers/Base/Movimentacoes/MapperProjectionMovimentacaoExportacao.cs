/*
 * Collects every MovimentacaoExportacao in the query rows and keeps only the first instance for
 * each Id; the sequence is deferred, not materialized into a list.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoExportacao : MapperBaseProjection<MovimentacaoExportacao>
    {
        public override IEnumerable<MovimentacaoExportacao> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoExportacao>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
