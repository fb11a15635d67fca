/*
 * Event type for a MovimentacaoCtrc entity from the Entradas.CsTRCs namespace; one constructor
 * forwards the entity to EntityEvent, the other takes no arguments.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Core.Events;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class MovimentacaoCtrcJaCadastradaEvent : EntityEvent<MovimentacaoCtrc>
    {
        public MovimentacaoCtrcJaCadastradaEvent(MovimentacaoCtrc entity)
            : base(entity)
        {
        }

        public MovimentacaoCtrcJaCadastradaEvent() : base()
        {
        }
    }
}
