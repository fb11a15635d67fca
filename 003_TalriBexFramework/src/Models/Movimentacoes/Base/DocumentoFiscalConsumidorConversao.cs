/*
 * Builds the payment list of a consumer fiscal document during conversion: AdicionarPagamento maps
 * a payment-kind string to a TipoEspeciePagamento value and passes it to one private builder per
 * kind. Each builder creates the matching Pagamento subtype and appends it to ItensPagamentos.
 * Card, voucher and POS payments also copy every entry of the transaction-information sequence
 * into the payment before it is added; the other kinds ignore that sequence. Payments accumulate
 * in call order, and nothing is removed or de-duplicated.
 */
using System.Collections.Generic;
using System.Dynamic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos;

namespace TalriBex.Framework.Models.Movimentacoes.Base
{
    public class DocumentoFiscalConsumidorConversao : DocumentoFiscalConversao
    {
        /// <summary>
        /// Creating the list here lets AdicionarPagamento be called right after construction; the
        /// property has no setter, so this same instance is kept for the life of the document.
        /// </summary>
        public DocumentoFiscalConsumidorConversao()
        {
            ItensPagamentos = new List<Pagamento>();
        }

        /// <summary>
        /// informacoesTransacoes is enumerated only for Cartao, Vale and CartaoPOS; for those a
        /// null sequence throws when the foreach starts, while the other kinds never touch it.
        /// </summary>
        public void AdicionarPagamento(string especiePagamento, decimal valor, IEnumerable<dynamic> informacoesTransacoes)
        {
            switch (especiePagamento.StringToEnum<TipoEspeciePagamento>())
            {
                case TipoEspeciePagamento.Cartao:
                    AdicionarPagamentoCartao(valor, informacoesTransacoes);
                    break;
                case TipoEspeciePagamento.Prazo:
                    AdicionarPagamentoPrazo(valor);
                    break;
                case TipoEspeciePagamento.Cheque:
                    AdicionarPagamentoCheque(valor);
                    break;
                case TipoEspeciePagamento.Vale:
                    AdicionarPagamentoVale(valor, informacoesTransacoes);
                    break;
                case TipoEspeciePagamento.CartaoPOS:
                    AdicionarPagamentoCartaoPos(valor, informacoesTransacoes);
                    break;
                case TipoEspeciePagamento.Convenio:
                    AdicionarPagamentoConvenio(valor);
                    break;
                // Every kind without its own case above ends here and is recorded as a cash
                // payment.
                default:
                    AdicionarPagamentoDinheiro(valor);
                    break;
            }
        }

        private void AdicionarPagamentoDinheiro(decimal valor)
        {
            var pagamento = new PagamentoDinheiro(valor);

            ItensPagamentos.Add(pagamento);
        }

        private void AdicionarPagamentoCartao(decimal valor, IEnumerable<dynamic> informacoesTransacoes)
        {
            var pagamento = new PagamentoTef(valor);

            // Each dynamic entry is handed to the payment in sequence order; an empty sequence
            // yields a TEF payment with no transaction details.
            foreach (var informacao in informacoesTransacoes)
            {
                pagamento.AdicionarInformacaoTransacao(informacao);
            }

            ItensPagamentos.Add(pagamento);
        }

        private void AdicionarPagamentoPrazo(decimal valor)
        {
            // Unlike the other kinds, a term payment also receives the document's Id, taken as it
            // stands at the moment of this call.
            var pagamento = new PagamentoPrazo(valor, Id);

            ItensPagamentos.Add(pagamento);
        }

        private void AdicionarPagamentoCheque(decimal valor)
        {
            var pagamento = new PagamentoCheque(valor);

            ItensPagamentos.Add(pagamento);
        }

        private void AdicionarPagamentoVale(decimal valor, IEnumerable<dynamic> informacoesTransacoes)
        {
            var pagamento = new PagamentoVale(valor);

            foreach (var informacao in informacoesTransacoes)
            {
                pagamento.AdicionarInformacaoTransacao(informacao);
            }

            ItensPagamentos.Add(pagamento);
        }

        private void AdicionarPagamentoCartaoPos(decimal valor, IEnumerable<dynamic> informacoesTransacoes)
        {
            var pagamento = new PagamentoPos(valor);

            foreach (var informacao in informacoesTransacoes)
            {
                pagamento.AdicionarInformacaoTransacao(informacao);
            }

            ItensPagamentos.Add(pagamento);
        }

        private void AdicionarPagamentoConvenio(decimal valor)
        {
            var pagamento = new PagamentoConvenio(valor);

            ItensPagamentos.Add(pagamento);
        }

        public IList<Pagamento> ItensPagamentos { get; }
    }
}
