/*
 * Event type over DocumentoAuxiliarVendaBase, the same entity type as
 * EntregouDocumentoAuxiliarEvent; it forwards a given entity to EntityEvent or is built empty.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class InutilizouDocumentoAuxiliarVendaEvent : EntityEvent<DocumentoAuxiliarVendaBase>
    {
        public InutilizouDocumentoAuxiliarVendaEvent(DocumentoAuxiliarVendaBase entity)
            : base(entity)
        {
        }

        public InutilizouDocumentoAuxiliarVendaEvent() : base()
        {
        }
    }
}
