/*
 * Domain event wrapping a CentroCusto entity, which it passes unchanged to the EntityEvent base
 * constructor. A parameterless form is also available.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class PersistiuCentroCustoEvent : EntityEvent<CentroCusto>
    {
        public PersistiuCentroCustoEvent(CentroCusto entity)
            : base(entity) { }

        public PersistiuCentroCustoEvent() { }
    }
}
