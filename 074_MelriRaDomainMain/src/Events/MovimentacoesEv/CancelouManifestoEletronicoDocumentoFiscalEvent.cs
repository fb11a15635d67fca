/*
 * Entity event for a cancelled ManifestoEletronicoDocumentoFiscal; the one-argument constructor
 * forwards the manifest to the EntityEvent base, and the parameterless one creates the event with
 * nothing forwarded.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;


namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class CancelouManifestoEletronicoDocumentoFiscalEvent : EntityEvent<ManifestoEletronicoDocumentoFiscal>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouManifestoEletronicoDocumentoFiscalEvent(ManifestoEletronicoDocumentoFiscal entity) : base(entity) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouManifestoEletronicoDocumentoFiscalEvent() { }
    }
}
