/*
 * Event type for a PreVenda entity, with a constructor forwarding it to EntityEvent and a
 * parameterless one.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class InutilizouPreVendaEvent : EntityEvent<PreVenda>
    {
        public InutilizouPreVendaEvent(PreVenda entity)
            : base(entity)
        {
        }

        public InutilizouPreVendaEvent() : base()
        {
        }
    }
}
