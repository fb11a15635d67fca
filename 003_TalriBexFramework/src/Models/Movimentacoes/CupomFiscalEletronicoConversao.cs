/*
 * Holds the data for an electronic fiscal coupon: a manufacturing number, an access key and the
 * payments made. Callers fill it through the Setar methods and by calling AdicionarPagamento once
 * per payment. AdicionarPagamento turns the payment kind text into a TipoEspeciePagamento value
 * and hands the amount to one private builder per kind. Each builder creates one Pagamento subtype
 * and appends it to ItensPagamentos, so the list keeps the order of the calls.
 */
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Models.Movimentacoes.Objects;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class CupomFiscalEletronicoConversao : DocumentoFiscalConversao
    {
        public string NumeroFabricacao { get; private set; }

        public string ChaveAcesso { get; private set; }
        /// <summary>
        /// Created once in the constructor and never replaced. Callers still add to it through
        /// IList, and the private builders add to it too.
        /// </summary>
        public IList<Pagamento> ItensPagamentos { get; }

        public CupomFiscalEletronicoConversao()
        {
            ItensPagamentos = new List<Pagamento>();
        }

        public void SetarNumeroFabricacao(string numeroFabricacao)
        {
            NumeroFabricacao = numeroFabricacao;
        }

        public void SetarChaveAcesso(string chaveAcesso)
        {
            ChaveAcesso = chaveAcesso;
        }

        /// <summary>
        /// Any parsed value that no case matches falls to the default branch and is recorded as
        /// cash. informacoesTransacoes is read only for Cartao and CartaoPOS; the other kinds
        /// ignore it.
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
        /// The parameter is typed dynamic, so the AdicionarInformacaoTransacao overload for each
        /// item is picked at run time from the item's real type. A null sequence throws at the
        /// foreach.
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
        /// The payment receives the inherited Id as it stands at the moment of the call.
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
        /// This works like the card path but builds a PagamentoPos. Every transaction item is
        /// attached before the payment joins the list.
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
