/*
 * Event type for a NotaFiscalConsumidorEletronica, one of two events over that entity type
 * alongside EfetivouNotaFiscalConsumidorEletronicaEmitidaPdvOfflineEvent, so the class, not the
 * entity type, distinguishes them.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent : EntityEvent<NotaFiscalConsumidorEletronica>
    {
        public EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent(NotaFiscalConsumidorEletronica entity)
            : base(entity)
        {
        }

        public EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent() : base()
        {
        }
    }
}
