/*
 * Holds the data for an electronic consumer invoice: the change given back and the payments made.
 * The base class is given the NFCe sequence type. AdicionarPagamento parses the payment kind text
 * and sends the amount to a private builder, which creates the matching Pagamento subtype and
 * appends it to ItensPagamentos in call order.
 */
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Models.Movimentacoes.Objects;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class NotaFiscalConsumidorEletronicaConversao : DocumentoFiscalEletronicoConversao
    {
        public decimal Troco { get; private set; }
        /// <summary>
        /// Assigned only in the constructor. Its contents grow through AdicionarPagamento and
        /// through callers adding to the IList directly.
        /// </summary>
        public IList<Pagamento> ItensPagamentos { get; }

        public NotaFiscalConsumidorEletronicaConversao():base(TipoSequenciaMovimentacao.SequenciaNFCe)
        {

            ItensPagamentos = new List<Pagamento>();
        }

        /// <summary>
        /// The value is stored as given. Nothing here compares it with the total of
        /// ItensPagamentos.
        /// </summary>
        public void SetarTroco(decimal troco)
        {
            Troco = troco;
        }

        /// <summary>
        /// A kind that no case matches is recorded as cash by the default branch. Only Cartao and
        /// CartaoPOS read informacoesTransacoes.
        /// </summary>
        public void AdicionarPagamento(string especiePagamento, decimal valor, IEnumerable<object> informacoesTransacoes)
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
                    AdicionarPagamentoVale(valor);
                    break;
                case TipoEspeciePagamento.CartaoPOS:
                    AdicionarPagamentoCartaoPos(valor, informacoesTransacoes);
                    break;
                case TipoEspeciePagamento.Convenio:
                    AdicionarPagamentoConvenio(valor);
                    break;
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
        /// <summary>
        /// The items are dynamic, so the AdicionarInformacaoTransacao overload for each one is
        /// chosen at run time. A null sequence throws at the foreach.
        /// </summary>
        private void AdicionarPagamentoCartao(decimal valor, IEnumerable<dynamic> informacoesTransacoes)
        {
            var pagamentoTef = new PagamentoTef(valor);

            foreach (var informacaoTransacao in informacoesTransacoes)
            {
                pagamentoTef.AdicionarInformacaoTransacao(informacaoTransacao);
            }

            ItensPagamentos.Add(pagamentoTef);
        }
        /// <summary>
        /// The payment gets the inherited Id as it stands when this runs.
        /// </summary>
        private void AdicionarPagamentoPrazo(decimal valor)
        {
            var pagamentoPrazo = new PagamentoPrazo(valor, Id);
            ItensPagamentos.Add(pagamentoPrazo);
        }
        private void AdicionarPagamentoCheque(decimal valor)
        {
            var pagamentoCheque = new PagamentoCheque(valor);
            ItensPagamentos.Add(pagamentoCheque);
        }
        private void AdicionarPagamentoVale(decimal valor)
        {
            var pagamentoVale = new PagamentoVale(valor);
            ItensPagamentos.Add(pagamentoVale);
        }
        /// <summary>
        /// All transaction items are attached to the PagamentoPos before it is added to the list.
        /// </summary>
        private void AdicionarPagamentoCartaoPos(decimal valor, IEnumerable<dynamic> informacoesTransacoes)
        {
            var pagamentoPos = new PagamentoPos(valor);
            foreach (var informacaoTransacao in informacoesTransacoes)
            {
                pagamentoPos.AdicionarInformacaoTransacao(informacaoTransacao);
            }

            ItensPagamentos.Add(pagamentoPos);
        }
        private void AdicionarPagamentoConvenio(decimal valor)
        {
            var pagamentoConvenio = new PagamentoConvenio(valor);
            ItensPagamentos.Add(pagamentoConvenio);
        }
    }
}
