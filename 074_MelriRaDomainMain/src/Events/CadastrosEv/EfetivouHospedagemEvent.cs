/*
 * Domain event wrapping a Hospedagem entity, which it hands unchanged to the EntityEvent base
 * constructor.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;

namespace MelriRa.Domain.Main.Events.CadastrosEv
{
	public class EfetivouHospedagemEvent : EntityEvent<Hospedagem>
	{
		public EfetivouHospedagemEvent(Hospedagem entity)
			: base(entity) { }

		public EfetivouHospedagemEvent() { }
	}
}
