/*
 * Domain event typed on the GestaoContrato aggregate, which it passes unchanged to the EntityEvent
 * base constructor. A parameterless form is also available.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class PersistiuContratoEvent : EntityEvent<GestaoContrato>
    {
        public PersistiuContratoEvent(GestaoContrato entity) : base(entity) { }
        public PersistiuContratoEvent() { }
    }
}
