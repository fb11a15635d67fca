/*
 * Entity event recording that a DocumentoAuxiliarVendaBase was added; the entity is passed
 * straight to the EntityEvent base constructor, while the parameterless constructor passes nothing
 * on.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class AdicionouDocumentoAuxiliarVendaEvent : EntityEvent<DocumentoAuxiliarVendaBase>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdicionouDocumentoAuxiliarVendaEvent(DocumentoAuxiliarVendaBase entity) : base(entity) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdicionouDocumentoAuxiliarVendaEvent() { }
    }
}
