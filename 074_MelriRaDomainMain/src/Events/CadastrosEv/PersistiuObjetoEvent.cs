/*
 * Domain event wrapping an Objeto entity, which it passes unchanged to the EntityEvent base
 * constructor. A parameterless form is also available.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;

namespace MelriRa.Domain.Main.Events.CadastrosEv
{
    public class PersistiuObjetoEvent : EntityEvent<Objeto>
    {
        public PersistiuObjetoEvent(Objeto entity)
            : base(entity) { }

        public PersistiuObjetoEvent() { }
    }
}
