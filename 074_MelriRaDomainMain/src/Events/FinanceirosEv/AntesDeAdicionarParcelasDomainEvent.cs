/*
 * Domain event carrying a ParcelaRecebimentoBoleto in its own readonly field. It implements
 * IDomainEvent directly instead of deriving from EntityEvent.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class AntesDeAdicionarParcelasDomainEvent : IDomainEvent
    {
        /// <summary>
        /// Set only by the one-argument constructor. It stays null when the parameterless
        /// constructor is used, and the property then returns null.
        /// </summary>
        private readonly ParcelaRecebimentoBoleto _parcelaRecebimentoBoleto;

        public AntesDeAdicionarParcelasDomainEvent(ParcelaRecebimentoBoleto parcelaRecebimentoBoleto)
        {
            _parcelaRecebimentoBoleto = parcelaRecebimentoBoleto;
        }

        public virtual ParcelaRecebimentoBoleto ParcelaRecebimentoBoleto
        {
            get { return _parcelaRecebimentoBoleto; }
        }
        public AntesDeAdicionarParcelasDomainEvent() { }
    }
}
