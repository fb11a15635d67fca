/*
 * Event type for a ManifestoEletronicoDocumentoFiscal, sharing its entity type with
 * EfetivouManifestoEletronicoDocumentoFiscalEvent; it has an entity-forwarding constructor and a
 * parameterless one.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EncerrouManifestoEletronicoDocumentoFiscalEvent : EntityEvent<ManifestoEletronicoDocumentoFiscal>
    {
        public EncerrouManifestoEletronicoDocumentoFiscalEvent(ManifestoEletronicoDocumentoFiscal entity)
            : base(entity)
        {
        }

        public EncerrouManifestoEletronicoDocumentoFiscalEvent() : base()
        {
        }
    }
}
