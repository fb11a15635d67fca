/*
 * Collects distinct Boleto objects by Id from query rows and fills each one's history list from
 * the objects it is mapped with.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Boletos;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceG5.Mappers.Base.PagamentosRecebimentos
{
    public class MapperProjectionBoleto : MapperBaseProjection<Boleto>
    {
        public override IEnumerable<Boleto> Get(IEnumerable<object[]> allObjs)
        {
            // Keeps the first Boleto met for each Id, in first-seen order, so rows that repeat a
            // Boleto give one entry.
            return allObjs.SelectMany(x => x).OfType<Boleto>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }

        public override Boleto Map(Boleto boleto, params object[] objects)
        {
            // Replaces the list with the HistoricoBoleto items that ToAll picks from objects using
            // the predicate BoletoId == boleto.Id. The same instance is returned.
            boleto.HistoricosBoleto = objects.ToAll<HistoricoBoleto>(x => x.BoletoId == boleto.Id).ToList();
            return boleto;
        }
    }
}
