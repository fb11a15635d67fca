/*
 * Domain event wrapping a Transferencia, which the first constructor passes to the EntityEvent
 * base; the second calls the base's parameterless constructor.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class  AdicionouTransferenciaEvent : EntityEvent<Transferencia>
    {
        public AdicionouTransferenciaEvent(Transferencia entity) : base(entity)
        {

        }

        public AdicionouTransferenciaEvent()
        {

        }
    }
}
