/*
 * Event type for a ManifestoEletronicoDocumentoFiscal, with a constructor forwarding the entity to
 * EntityEvent and a parameterless one; EncerrouManifestoEletronicoDocumentoFiscalEvent shares the
 * same entity type.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EfetivouManifestoEletronicoDocumentoFiscalEvent : EntityEvent<ManifestoEletronicoDocumentoFiscal>
    {
        public EfetivouManifestoEletronicoDocumentoFiscalEvent(ManifestoEletronicoDocumentoFiscal entity)
            : base(entity)
        {
        }

        public EfetivouManifestoEletronicoDocumentoFiscalEvent() : base()
        {
        }
    }
}
