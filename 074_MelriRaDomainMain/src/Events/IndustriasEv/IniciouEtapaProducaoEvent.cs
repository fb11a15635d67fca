/*
 * Domain event that carries an EtapaProducao from the FichasTecnica namespace, unlike
 * ConcluiuEtapaProducaoEvent, which carries an EtapaOrdemProducao.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;

namespace MelriRa.Domain.Main.Events.IndustriasEv
{
    public class IniciouEtapaProducaoEvent : IDomainEvent
    {
        private readonly EtapaProducao _etapaProducao;

        public IniciouEtapaProducaoEvent(EtapaProducao etapaProducao)
        {
            _etapaProducao = etapaProducao;
        }

        public virtual EtapaProducao EtapaProducao { get { return _etapaProducao; } }

        /// <summary>
        /// Leaves _etapaProducao null, so EtapaProducao returns null.
        /// </summary>
        public IniciouEtapaProducaoEvent() { }
    }
}
