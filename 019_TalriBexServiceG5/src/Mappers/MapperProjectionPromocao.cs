/*
 * Builds Promocao objects with their items from multi-mapped rows whose first element is the
 * Promocao. Items are extracted once from all rows, and rows are collapsed to one per promotion
 * Id. Each promotion then receives the items whose PromocaoId matches its Id.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceG5.Mappers.Base.Promocoes;
using TalriBex.ServiceG5.Objects.Promocoes;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionPromocao : MapperProjection<Promocao>
    {
        private readonly MapperProjectionPromocaoItem _mapperProjectionPromocaoItem;

        public MapperProjectionPromocao()
        {
            _mapperProjectionPromocaoItem = new MapperProjectionPromocaoItem();
        }

        public override IEnumerable<Promocao> Map(IEnumerable<object[]> allObjs)
        {
            var promocoes = new List<Promocao>();

            var itensPromocao = _mapperProjectionPromocaoItem.Get(allObjs).ToList();

            foreach (var objs in allObjs.GroupBy(promocao => ((Promocao)promocao[0]).Id).Select(x => x.FirstOrDefault()))
            {
                var promocao = objs.To<Promocao>();

                // Where is deferred, so PromocaoItens is a query over the shared item list that
                // reruns the filter each time it is enumerated, not a stored copy.
                promocao.PromocaoItens = itensPromocao.Where(p => p.PromocaoId == promocao.Id);

                promocoes.Add(promocao);
            }
            return promocoes;
        }
    }
}
