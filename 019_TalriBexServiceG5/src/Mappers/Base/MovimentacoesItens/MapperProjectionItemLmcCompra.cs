/*
 * Flattens the object-array rows into distinct MovimentacaoItemLmcCompra instances keyed by Id and
 * returns them as a list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    public class MapperProjectionItemLmcCompra : MapperBaseProjection<MovimentacaoItemLmcCompra>
    {
        /// <summary>
        /// Later duplicates of an Id are discarded, not merged, even if their fields differ.
        /// </summary>
        public override IEnumerable<MovimentacaoItemLmcCompra> Get(IEnumerable<object[]> allObjs)
            => allObjs.SelectMany(x => x)
                .OfType<MovimentacaoItemLmcCompra>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault()).ToList();
    }
}
