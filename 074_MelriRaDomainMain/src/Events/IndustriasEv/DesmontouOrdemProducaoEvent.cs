/*
 * Domain event that holds one OrdemProducao, set once in the constructor and read through a
 * virtual getter.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;

namespace MelriRa.Domain.Main.Events.IndustriasEv
{
    public class DesmontouOrdemProducaoEvent : IDomainEvent
    {
        private readonly OrdemProducao _ordemProducao;

        public DesmontouOrdemProducaoEvent(OrdemProducao ordemProducao)
        {
            _ordemProducao = ordemProducao;
        }

        public virtual OrdemProducao OrdemProducao { get { return _ordemProducao; } }

        /// <summary>
        /// Leaves _ordemProducao null, so the OrdemProducao property returns null.
        /// </summary>
        public DesmontouOrdemProducaoEvent() { }
    }
}
