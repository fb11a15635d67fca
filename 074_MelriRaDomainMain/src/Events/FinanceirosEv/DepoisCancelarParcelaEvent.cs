/*
 * Domain event implementing IDomainEvent that holds one Parcela, set once by the constructor and
 * read through the virtual Parcela property.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class DepoisCancelarParcelaEvent : IDomainEvent
    {
        private readonly Parcela _parcela;

        public virtual Parcela Parcela => _parcela;

        public DepoisCancelarParcelaEvent(Parcela parcela)
        {
            _parcela = parcela;
        }

        /// <summary>
        /// Parcela stays null here.
        /// </summary>
        public DepoisCancelarParcelaEvent()
        {

        }
    }
}
