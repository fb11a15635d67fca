/*
 * Event type for a NotaFiscalConsumidorEletronica, sharing that entity type with
 * EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent, so the class, not the entity type,
 * distinguishes the two.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class EfetivouNotaFiscalConsumidorEletronicaEmitidaPdvOfflineEvent : EntityEvent<NotaFiscalConsumidorEletronica>
    {
        public EfetivouNotaFiscalConsumidorEletronicaEmitidaPdvOfflineEvent(NotaFiscalConsumidorEletronica entity)
            : base(entity)
        {
        }

        public EfetivouNotaFiscalConsumidorEletronicaEmitidaPdvOfflineEvent() : base()
        {
        }
    }
}
