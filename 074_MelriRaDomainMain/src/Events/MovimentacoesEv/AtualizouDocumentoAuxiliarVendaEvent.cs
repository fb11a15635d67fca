/*
 * Entity event for an update of a DocumentoAuxiliarPrevisao; the one-argument constructor hands
 * the entity to the EntityEvent base, and the parameterless one creates the event without an
 * entity.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
        {
            public class AtualizouDocumentoAuxiliarVendaEvent : EntityEvent<DocumentoAuxiliarPrevisao>
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                public AtualizouDocumentoAuxiliarVendaEvent(DocumentoAuxiliarPrevisao entity) : base(entity) { }
                [MethodImpl(MethodImplOptions.NoInlining)]
                public AtualizouDocumentoAuxiliarVendaEvent() { }
            }
        }
