/*
 * Domain event carrying a Parcela and an optional ParcelaParcial, stored in readonly fields and
 * exposed through virtual getters.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class DepoisQuitarParcelaEvent : IDomainEvent
    {
        private readonly Parcela _parcela;
        private readonly Parcela _parcelaParcial;

        public virtual Parcela Parcela => _parcela;

        public virtual Parcela ParcelaParcial => _parcelaParcial;

        /// <summary>
        /// Omitting parcelaParcial stores null; for example new DepoisQuitarParcelaEvent(p) gives
        /// Parcela p and ParcelaParcial null.
        /// </summary>
        public DepoisQuitarParcelaEvent(Parcela parcela, Parcela parcelaParcial = null)
        {
            _parcela = parcela;
            _parcelaParcial = parcelaParcial;
        }

        public DepoisQuitarParcelaEvent()
        {

        }
    }
}
