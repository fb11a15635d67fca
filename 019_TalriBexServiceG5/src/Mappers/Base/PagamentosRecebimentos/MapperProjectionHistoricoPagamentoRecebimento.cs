/*
 * Produces distinct HistoricoPagarReceber records by Id from query rows and links each one to an
 * EspeciePagamento taken from its mapped objects.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.EspeciesPagamento;
using TalriBex.ServiceG5.Objects.PagamentosERecebimentos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionHistoricoPagamentoRecebimento : MapperBaseProjection<HistoricoPagarReceber>
    {
        public override IEnumerable<HistoricoPagarReceber> Get(IEnumerable<object[]> allObjs)
        {
            // Rows that repeat a record give one entry, the first instance met for that Id.
            return allObjs.SelectMany(x => x).OfType<HistoricoPagarReceber>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override HistoricoPagarReceber Map(HistoricoPagarReceber historicoPagarReceber, params object[] objects)
        {
            // The EspeciePagamento is picked by type alone, with no Id check against the record.
            // The changed instance is then returned.
            historicoPagarReceber.EspeciePagamento = objects.To<EspeciePagamento>();
            return historicoPagarReceber;
        }
    }
}
