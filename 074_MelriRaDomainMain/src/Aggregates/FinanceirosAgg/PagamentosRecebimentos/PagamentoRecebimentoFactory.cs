/*
 * Builds either a payment or a receipt from installments collected through chained calls, each
 * returning the same factory. The flag set by SetarIsPagamento picks the type in Criar, which
 * keeps only installments of the matching subtype.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class PagamentoRecebimentoFactory
    {
        /// <summary>
        /// Installments accumulate across calls and are never cleared, so repeated Criar calls
        /// reuse them.
        /// </summary>
        private readonly List<Parcela> _parcelas;
        /// <summary>
        /// Defaults to false, so Criar builds a Recebimento unless SetarIsPagamento(true) was
        /// called.
        /// </summary>
        private bool _isPagamento;

        public PagamentoRecebimentoFactory()
        {
            _parcelas = new List<Parcela>();
        }

        public virtual PagamentoRecebimentoFactory SetarIsPagamento(bool isPagamento)
        {
            _isPagamento = isPagamento;
            return this;
        }

        public virtual PagamentoRecebimentoFactory AdicionarParcela(Parcela parcela)
        {
            _parcelas.Add(parcela);
            return this;
        }

        public virtual PagamentoRecebimentoFactory SetarParcelas(IEnumerable<Parcela> parcelas)
        {
            // Returns early when the sequence yields no items, leaving the list unchanged.
            if (!parcelas.ToListEmptyWhenNull().Any()) return this;
            _parcelas.AddRange(parcelas);
            return this;
        }

        public virtual IPagamentoRecebimento Criar()
        {
            // With two ParcelaPagamento and one ParcelaRecebimento added, the Pagamento gets only
            // the two.
            if (_isPagamento)
                return new Pagamento(_parcelas.OfType<ParcelaPagamento>());

            return new Recebimento(_parcelas.OfType<ParcelaRecebimento>());
        }
    }
}
