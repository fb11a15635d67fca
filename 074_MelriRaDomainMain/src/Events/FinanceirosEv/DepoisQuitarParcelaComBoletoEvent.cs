/*
 * Domain event pairing a Parcela with a user name string; neither value is checked, and both are
 * stored in readonly fields assigned only by the two-argument constructor.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class DepoisQuitarParcelaComBoletoEvent : IDomainEvent
    {
        private readonly Parcela _parcela;
        private readonly string _nomeUsuario;

        public virtual Parcela Parcela => _parcela;

        public virtual string NomeUsuario => _nomeUsuario;

        public DepoisQuitarParcelaComBoletoEvent(Parcela parcela, string nomeUsuario)
        {
            _parcela = parcela;
            _nomeUsuario = nomeUsuario;
        }

        /// <summary>
        /// Both properties return null here.
        /// </summary>
        public DepoisQuitarParcelaComBoletoEvent()
        {

        }
    }
}
