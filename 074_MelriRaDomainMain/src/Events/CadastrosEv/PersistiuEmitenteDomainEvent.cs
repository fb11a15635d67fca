/*
 * Domain event that holds an Emitente in its own readonly field rather than through EntityEvent,
 * and exposes it through a read-only property.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;

namespace MelriRa.Domain.Main.Events.CadastrosEv
{
	public class PersistiuEmitenteDomainEvent : IDomainEvent
	{
		private readonly Emitente _emitente;
		public virtual Emitente Emitente { get { return _emitente; } }
		public PersistiuEmitenteDomainEvent(Emitente emitente) { _emitente = emitente; }
		/// <summary>
		/// Leaves _emitente null, so Emitente returns null.
		/// </summary>
		public PersistiuEmitenteDomainEvent() { }
	}
}
