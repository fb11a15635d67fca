/*
 * Domain event that carries one Parcela, the general parcel type rather than
 * ParcelaRecebimentoBoleto, set once in the constructor.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class BaixarBoletoDePagarEvent : IDomainEvent
    {
        private readonly Parcela _parcela;
        public virtual Parcela Parcela { get { return _parcela; } }

        public BaixarBoletoDePagarEvent(Parcela parcela)
        {
            _parcela = parcela;
        }

        /// <summary>
        /// Leaves _parcela null, so Parcela returns null.
        /// </summary>
        public BaixarBoletoDePagarEvent() { }
    }
}
