/*
 * Domain event that stores a single Parcela in a readonly field, assigned by the one-argument
 * constructor and exposed through a virtual getter.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class DepoisEstornarParcelaEvent : IDomainEvent
    {
        private readonly Parcela _parcela;

        public virtual Parcela Parcela => _parcela;

        public DepoisEstornarParcelaEvent(Parcela parcela)
        {
            _parcela = parcela;
        }

        /// <summary>
        /// Parcela remains null.
        /// </summary>
        public DepoisEstornarParcelaEvent()
        {

        }
    }
}
