/*
 * Domain event that implements IDomainEvent directly and carries a ParcelaRecebimentoBoleto
 * together with a string identifier, both fixed at construction and exposed through read-only
 * virtual properties.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class  BaixarBoletoDePagarPorTrocaDeContaEvent : IDomainEvent
    {
        private readonly ParcelaRecebimentoBoleto _parcela;
        private readonly string _idDePagar;

        public virtual ParcelaRecebimentoBoleto Parcela => _parcela;

        public virtual string IdDePagar => _idDePagar;

        public BaixarBoletoDePagarPorTrocaDeContaEvent(ParcelaRecebimentoBoleto parcela, string idDePagar)
        {
            _parcela = parcela;
            _idDePagar = idDePagar;
        }

        /// <summary>
        /// Leaves both fields at their defaults, so Parcela and IdDePagar return null.
        /// </summary>
        public BaixarBoletoDePagarPorTrocaDeContaEvent()
        {

        }
    }
}
