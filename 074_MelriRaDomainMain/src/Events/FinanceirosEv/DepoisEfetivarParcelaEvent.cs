/*
 * Domain event carrying a Parcela plus a boolean flag, both readonly and set only by a
 * constructor.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class DepoisEfetivarParcelaEvent : IDomainEvent
    {
        private readonly Parcela _parcela;
        private readonly bool _parcelaCartaoCarteiraDigital;

        public virtual Parcela Parcela => _parcela;

        public virtual bool ParcelaCartaoCarteiraDigital => _parcelaCartaoCarteiraDigital;

        /// <summary>
        /// The flag defaults to false, so a caller passing only the Parcela, as in new
        /// DepoisEfetivarParcelaEvent(p), gets ParcelaCartaoCarteiraDigital false.
        /// </summary>
        public DepoisEfetivarParcelaEvent(Parcela parcela, bool parcelaCartaoCarteiraDigital = false)
        {
            _parcela = parcela;
            _parcelaCartaoCarteiraDigital = parcelaCartaoCarteiraDigital;
        }

        /// <summary>
        /// Here Parcela is null and the flag is false.
        /// </summary>
        public DepoisEfetivarParcelaEvent()
        {

        }
    }
}
