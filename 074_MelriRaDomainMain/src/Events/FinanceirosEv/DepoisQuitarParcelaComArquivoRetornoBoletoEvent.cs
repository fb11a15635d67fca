/*
 * A domain event that carries one Parcela, exposed through the read-only Parcela property. The
 * parameterless constructor leaves the property null.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Events.FinanceirosEv
{
    public class DepoisQuitarParcelaComArquivoRetornoBoletoEvent : IDomainEvent
    {
        private readonly Parcela _parcela;

        public virtual Parcela Parcela
        {
            get { return _parcela; }
        }

        public DepoisQuitarParcelaComArquivoRetornoBoletoEvent(Parcela parcela)
        {
            // The parcela is stored as given, with no null check.
            _parcela = parcela;
        }

        public DepoisQuitarParcelaComArquivoRetornoBoletoEvent()
        { }
    }
}
