/*
 * Domain event wrapping a FormaPagamento entity, which it passes unchanged to the EntityEvent base
 * constructor. A parameterless constructor is also provided.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class PersistiuFormaPagamentoEvent : EntityEvent<FormaPagamento>
    {
        public PersistiuFormaPagamentoEvent(FormaPagamento entity)
            : base(entity) { }

        public PersistiuFormaPagamentoEvent() { }
    }
}
