/*
 * Domain event that carries a single ParcelaRecebimentoBoleto, fixed at construction and exposed
 * read-only through Parcela.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class AlterarVencimentoBoletoDePagarEvent : IDomainEvent
    {
        private readonly ParcelaRecebimentoBoleto _parcela;
        /// <summary>
        /// Has no setter, and is virtual so a subclass can override the getter.
        /// </summary>
        public virtual ParcelaRecebimentoBoleto Parcela { get { return _parcela; } }

        public AlterarVencimentoBoletoDePagarEvent(ParcelaRecebimentoBoleto parcela)
        {
            _parcela = parcela;
        }

        /// <summary>
        /// Leaves _parcela null, so Parcela returns null for events built this way.
        /// </summary>
        public AlterarVencimentoBoletoDePagarEvent() { }
    }
}
