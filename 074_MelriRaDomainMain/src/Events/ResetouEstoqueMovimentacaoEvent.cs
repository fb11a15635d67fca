/*
 * Domain event for a movement reset of the stock identified by a MongoDB ObjectId; like the
 * physical reset event, it carries only the id, set once in the constructor.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Events
{
    public class ResetouEstoqueMovimentacaoEvent : IDomainEvent
    {
        private readonly ObjectId _idEstoque;
        public virtual ObjectId IdEstoque {get { return _idEstoque; }}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResetouEstoqueMovimentacaoEvent(ObjectId idEstoque)
        {
            _idEstoque = idEstoque;
        }

        /// <summary>
        /// Leaves IdEstoque at default(ObjectId) instead of a real stock id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResetouEstoqueMovimentacaoEvent()
        {}
    }
}
