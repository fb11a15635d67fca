/*
 * Domain event that carries a RegistroAbastecimento from AuxiliaresAgg, which the one-argument
 * constructor passes to the EntityEvent<RegistroAbastecimento> base.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class PersistiuRegistroAbastecimentoDomainEvent : EntityEvent<RegistroAbastecimento>
    {
        public PersistiuRegistroAbastecimentoDomainEvent(RegistroAbastecimento entity) : base(entity) { }
        /// <summary>
        /// Calls the base's parameterless constructor and supplies no RegistroAbastecimento.
        /// </summary>
        public PersistiuRegistroAbastecimentoDomainEvent() { }
    }
}
