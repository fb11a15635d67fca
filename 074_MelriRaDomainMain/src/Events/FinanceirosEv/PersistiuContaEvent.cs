/*
 * Domain event wrapping a Conta entity, which it hands unchanged to the EntityEvent base
 * constructor.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
	public class PersistiuContaEvent : EntityEvent<Conta>
	{
		public PersistiuContaEvent(Conta entity)
			: base(entity) { }

		public PersistiuContaEvent() { }
	}
}
