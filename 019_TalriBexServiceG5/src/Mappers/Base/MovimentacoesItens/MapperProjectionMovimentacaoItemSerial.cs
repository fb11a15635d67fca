/*
 * Collects MovimentacaoItemSerial objects from all rows, keeps the first per Id and materializes
 * them with ToList, so enumerating the result twice does not rerun the grouping.
 */
namespace TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.ServiceG5.Objects.Movimentacoes;
    using System.Collections.Generic;
    using System.Linq;

    public class MapperProjectionMovimentacaoItemSerial : MapperBaseProjection<MovimentacaoItemSerial>
    {
        public override IEnumerable<MovimentacaoItemSerial> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<MovimentacaoItemSerial>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
