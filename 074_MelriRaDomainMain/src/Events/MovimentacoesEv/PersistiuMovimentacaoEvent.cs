/*
 * Domain event that carries one Movimentacao, which the one-argument constructor passes to the
 * EntityEvent<Movimentacao> base.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class PersistiuMovimentacaoEvent : EntityEvent<Movimentacao>
    {
        public PersistiuMovimentacaoEvent(Movimentacao entity) : base(entity) { }
        /// <summary>
        /// Calls the base's parameterless constructor and supplies no Movimentacao.
        /// </summary>
        public PersistiuMovimentacaoEvent() { }
    }
}
