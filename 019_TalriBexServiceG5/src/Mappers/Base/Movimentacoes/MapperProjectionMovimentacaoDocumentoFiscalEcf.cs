/*
 * Reduces query rows to distinct MovimentacaoDocumentoFiscalEcf objects by Id, keeping the first
 * instance seen for each; the result is a deferred query that is evaluated again on each
 * enumeration.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoDocumentoFiscalEcf : MapperBaseProjection<MovimentacaoDocumentoFiscalEcf>
    {
        public override IEnumerable<MovimentacaoDocumentoFiscalEcf> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoDocumentoFiscalEcf>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
