/*
 * Domain event naming, by its MongoDB ObjectId, the stock whose physical count was reset; it
 * carries only the id, not the stock object itself.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Events
{
    public class ResetouEstoqueFisicoEvent : IDomainEvent
    {
        private readonly ObjectId _idEstoque;
        public virtual ObjectId IdEstoque { get { return _idEstoque; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResetouEstoqueFisicoEvent(ObjectId idEstoque)
        {
            _idEstoque = idEstoque;
        }

        /// <summary>
        /// Leaves IdEstoque at default(ObjectId) instead of a real stock id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResetouEstoqueFisicoEvent()
        { }
    }
}
