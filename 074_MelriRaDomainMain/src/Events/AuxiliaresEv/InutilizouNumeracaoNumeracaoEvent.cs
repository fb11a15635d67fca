/*
 * Domain event type linked to an Inutilizacao entity through its EntityEvent<Inutilizacao> base.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;

namespace MelriRa.Domain.Main.Events.AuxiliaresEv
{
    public class InutilizouNumeracaoNumeracaoEvent : EntityEvent<Inutilizacao>
    {
        public InutilizouNumeracaoNumeracaoEvent(Inutilizacao entity) : base(entity) { }
        /// <summary>
        /// Passes no entity to the base.
        /// </summary>
        public InutilizouNumeracaoNumeracaoEvent()
        {

        }
    }
}
