/*
 * Event type over DocumentoAuxiliarVendaBase, so any subtype of that base can be passed to the
 * entity constructor; a parameterless constructor is also offered.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EntregouDocumentoAuxiliarEvent : EntityEvent<DocumentoAuxiliarVendaBase>
    {
        public EntregouDocumentoAuxiliarEvent(DocumentoAuxiliarVendaBase entity)
            : base(entity)
        {
        }

        public EntregouDocumentoAuxiliarEvent() : base()
        {
        }
    }
}
