/*
 * Domain event carrying the RegistroAbastecimento that was recorded; the record is set once in the
 * constructor into a readonly field and read through a virtual property.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;

namespace MelriRa.Domain.Main.Events
{
    public class RegistrouAbastecimentoEvent : IDomainEvent
    {
        private readonly RegistroAbastecimento _registroAbastecimento;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegistrouAbastecimentoEvent(RegistroAbastecimento registroAbastecimento)
        {
            _registroAbastecimento = registroAbastecimento;
        }
        public virtual RegistroAbastecimento RegistroAbastecimento { get { return _registroAbastecimento; } }

        /// <summary>
        /// Leaves the record unset, so RegistroAbastecimento returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegistrouAbastecimentoEvent()
        { }
    }
}
