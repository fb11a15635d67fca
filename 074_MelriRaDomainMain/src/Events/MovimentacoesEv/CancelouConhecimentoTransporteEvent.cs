/*
 * Cancellation event typed on the IMovimentacaoPagamentoRecebimento interface rather than a
 * concrete class, so any implementation of it can be the entity, which goes to the EntityEvent
 * base.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class CancelouConhecimentoTransporteEvent : EntityEvent<IMovimentacaoPagamentoRecebimento>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouConhecimentoTransporteEvent(IMovimentacaoPagamentoRecebimento entity) : base(entity)
        { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CancelouConhecimentoTransporteEvent()
        { }
    }
}
