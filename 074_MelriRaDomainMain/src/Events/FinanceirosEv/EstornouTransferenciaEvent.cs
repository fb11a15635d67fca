/*
 * Domain event wrapping a Transferencia entity, which it passes unchanged to the EntityEvent base
 * constructor. A parameterless form is also available.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
	public class EstornouTransferenciaEvent : EntityEvent<Transferencia>
	{
		public EstornouTransferenciaEvent(Transferencia entity) : base(entity) { }

		public EstornouTransferenciaEvent() { }
	}
}
