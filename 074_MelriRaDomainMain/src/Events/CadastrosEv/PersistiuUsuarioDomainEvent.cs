/*
 * Domain event typed on UsuarioBase, so it can carry any instance assignable to UsuarioBase, which
 * it passes to the EntityEvent base.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;

namespace MelriRa.Domain.Main.Events.CadastrosEv
{
	public class PersistiuUsuarioDomainEvent : EntityEvent<UsuarioBase>
	{
		public PersistiuUsuarioDomainEvent(UsuarioBase entity)
			: base(entity) { }

		public PersistiuUsuarioDomainEvent() { }
	}
}
