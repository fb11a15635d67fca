/*
 * Domain event wrapping a Hospedagem entity. It has the same shape as EfetivouHospedagemEvent but
 * is a distinct type, so the two can be handled separately.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;

namespace MelriRa.Domain.Main.Events.CadastrosEv
{
    public class PersistiuHospedagemEvent : EntityEvent<Hospedagem>
    {
        public PersistiuHospedagemEvent(Hospedagem entity)
            : base(entity) { }

        public PersistiuHospedagemEvent() { }
    }
}
