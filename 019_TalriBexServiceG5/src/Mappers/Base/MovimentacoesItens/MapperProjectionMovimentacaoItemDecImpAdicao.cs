/*
 * Collects MovimentacaoItemDecImpAdicao instances from the object-array rows, one per Id, as a
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    public class MapperProjectionMovimentacaoItemDecImpAdicao : MapperBaseProjection<MovimentacaoItemDecImpAdicao>
    {
        /// <summary>
        /// Deduplication uses each addition's own Id, so additions that belong to different items
        /// stay separate.
        /// </summary>
        public override IEnumerable<MovimentacaoItemDecImpAdicao> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<MovimentacaoItemDecImpAdicao>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault()).ToList();
    }
}
