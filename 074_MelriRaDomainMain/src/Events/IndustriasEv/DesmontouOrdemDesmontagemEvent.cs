/*
 * Domain event that holds one OrdemDesmontagem, assigned once in the constructor and read through
 * the virtual OrdemDesmontagem getter.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;

namespace MelriRa.Domain.Main.Events.IndustriasEv
{
    public class DesmontouOrdemDesmontagemEvent : IDomainEvent
    {
        private readonly OrdemDesmontagem _ordemDesmontagem;

        public DesmontouOrdemDesmontagemEvent(OrdemDesmontagem ordemDesmontagem)
        {
            _ordemDesmontagem = ordemDesmontagem;
        }

        public virtual OrdemDesmontagem OrdemDesmontagem { get { return _ordemDesmontagem; } }

        /// <summary>
        /// Leaves _ordemDesmontagem null, and as a readonly field it cannot be assigned outside a
        /// constructor.
        /// </summary>
        public DesmontouOrdemDesmontagemEvent() { }
    }
}
