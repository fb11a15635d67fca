/*
 * Domain event carrying the IEstoqueBase whose movement was put into effect; the stock is held in
 * a readonly field and read back through a virtual property.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;

namespace MelriRa.Domain.Main.Events
{
    public class EfetivouEstoqueBaseMovimentacaoEvent : IDomainEvent
    {
        private readonly IEstoqueBase _estoqueBase;
        public virtual IEstoqueBase EstoqueBase { get { return _estoqueBase; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EfetivouEstoqueBaseMovimentacaoEvent(IEstoqueBase estoqueBase)
        {
            _estoqueBase = estoqueBase;
        }

        /// <summary>
        /// Creates the event with no stock attached, so EstoqueBase returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EfetivouEstoqueBaseMovimentacaoEvent() { }
    }
}
