/*
 * Domain event with the same shape as DepoisQuitarParcelaEvent: a main Parcela and an optional
 * second Parcela held as ParcelaParcial, both in readonly fields.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent : IDomainEvent
    {
        private readonly Parcela _parcela;
        private readonly Parcela _parcelaParcial;

        public virtual Parcela Parcela => _parcela;

        public virtual Parcela ParcelaParcial => _parcelaParcial;

        /// <summary>
        /// ParcelaParcial defaults to null, so a consumer must handle a missing second Parcela when
        /// only one is passed.
        /// </summary>
        public DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent(Parcela parcela, Parcela parcelaParcial = null)
        {
            _parcela = parcela;
            _parcelaParcial = parcelaParcial;
        }

        /// <summary>
        /// Both properties are null.
        /// </summary>
        public DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent()
        {

        }
    }
}
