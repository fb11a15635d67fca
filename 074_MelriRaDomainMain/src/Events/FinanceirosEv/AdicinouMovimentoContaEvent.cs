/*
 * Event that carries a MovimentoConta entity, which is handed to the EntityEvent base. The
 * parameterless constructor passes nothing to the base.
 */
namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class AdicinouMovimentoContaEvent : MelriRa.Domain.Core.Events.EntityEvent<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta>
    {
        public AdicinouMovimentoContaEvent(MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta.MovimentoConta entity)
            : base(entity)
        {

        }

        public AdicinouMovimentoContaEvent()
        {

        }
    }
}
