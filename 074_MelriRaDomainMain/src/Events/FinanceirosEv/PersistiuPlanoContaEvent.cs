/*
 * Domain event wrapping a PlanoConta entity, which it passes unchanged to the EntityEvent base
 * constructor. A parameterless form is also available.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class PersistiuPlanoContaEvent : EntityEvent<PlanoConta>
    {
        public PersistiuPlanoContaEvent(PlanoConta entity) : base(entity) { }
        public PersistiuPlanoContaEvent() { }
    }
}
