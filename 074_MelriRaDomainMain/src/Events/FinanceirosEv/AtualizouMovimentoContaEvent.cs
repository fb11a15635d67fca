/*
 * Domain event that carries one MovimentoConta, which the one-argument constructor passes to the
 * EntityEvent<MovimentoConta> base.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class AtualizouMovimentoContaEvent : EntityEvent<MovimentoConta>
    {
        public AtualizouMovimentoContaEvent(MovimentoConta entity) : base(entity) { }
        /// <summary>
        /// Calls the base's parameterless constructor and supplies no MovimentoConta.
        /// </summary>
        public AtualizouMovimentoContaEvent() { }
    }
}
