/*
 * Domain event that pairs an EtapaOrdemProducao with a MongoDB ObjectId for the company reference.
 * The two-argument constructor fixes both values, and virtual getters read them back.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Events.IndustriasEv
{
    public class ConcluiuEtapaProducaoEvent : IDomainEvent
    {
        private readonly EtapaOrdemProducao _etapaOrdemProducao;
        /// <summary>
        /// ObjectId is a value type, so this field is never null, even after the parameterless
        /// constructor.
        /// </summary>
        private readonly ObjectId _empresaReferencia;
        
        public ConcluiuEtapaProducaoEvent(EtapaOrdemProducao etapaOrdemProducao, ObjectId empresaReferencia)
        {
            _etapaOrdemProducao = etapaOrdemProducao;
            _empresaReferencia = empresaReferencia;
        }
        
        public virtual EtapaOrdemProducao EtapaOrdemProducao { get { return _etapaOrdemProducao; } }
        public virtual ObjectId EmpresaReferencia { get { return _empresaReferencia; } }

        /// <summary>
        /// Leaves _etapaOrdemProducao null and _empresaReferencia at default(ObjectId).
        /// </summary>
        public ConcluiuEtapaProducaoEvent() { }
    }
}
