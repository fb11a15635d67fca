/*
 * Turns the object-array rows into distinct MovimentacaoItemDecImp instances by Id, and Map then
 * attaches the matching additions found among the given objects.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    public class MapperProjectionMovimentacaoItemDecImp : MapperBaseProjection<MovimentacaoItemDecImp>
    {
        public override IEnumerable<MovimentacaoItemDecImp> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<MovimentacaoItemDecImp>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault()).ToList();

        public override MovimentacaoItemDecImp Map(MovimentacaoItemDecImp itemDecImp, params object[] objects)
        {
            // Only additions whose MovimentacaoItemDecImpId equals this item's Id are kept. The
            // collection is replaced by a new list, which is empty when none match.
            itemDecImp.MovimentacaoItemDecImpAdicoes = objects.ToAll<MovimentacaoItemDecImpAdicao>(m => m.MovimentacaoItemDecImpId == itemDecImp.Id).ToList();

            return itemDecImp;
        }
    }
}
