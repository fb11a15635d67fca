/*
 * Domain event carrying the RegistroAbastecimento that was returned, shaped like the recording
 * event: the record is stored once in a readonly field and exposed through a virtual property.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;

namespace MelriRa.Domain.Main.Events
{
    public class RetornouAbastecimentoEvent : IDomainEvent
    {
        private readonly RegistroAbastecimento _registroAbastecimento;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RetornouAbastecimentoEvent(RegistroAbastecimento registroAbastecimento)
        {
            _registroAbastecimento = registroAbastecimento;
        }

        public virtual RegistroAbastecimento RegistroAbastecimento { get { return _registroAbastecimento; } }

        /// <summary>
        /// Creates the event with no record, so RegistroAbastecimento returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RetornouAbastecimentoEvent()
        { }
    }
}
