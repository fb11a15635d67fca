/*
 * Reduces the object-array rows to distinct MovimentacaoItemLote instances by Id, keeping the
 * first one seen.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    public class MapperProjectionMovimentacaoItemLote : MapperBaseProjection<MovimentacaoItemLote>
    {
        /// <summary>
        /// ToList builds the result once, so repeated enumeration returns the same instances.
        /// </summary>
        public override IEnumerable<MovimentacaoItemLote> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<MovimentacaoItemLote>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault())
                .ToList();
    }
}
