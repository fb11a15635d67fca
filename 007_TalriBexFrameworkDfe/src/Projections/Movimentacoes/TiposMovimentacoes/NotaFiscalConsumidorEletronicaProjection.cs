/*
 * Builds a NotaFiscalConsumidorEletronicaConversao from a movement. The change (Troco) is set
 * first. Then the shared movement, invoice, auxiliary document, fiscal document and electronic
 * fiscal document projections are each handed the same object. Finally one payment is added per
 * payment entry: credit card payments carry a single TEF record built as an ExpandoObject, and
 * every other type carries an empty list.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkDfe.Projections.Movimentacoes.Base;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalConsumidorEletronicaProjection
    {
        public static NotaFiscalConsumidorEletronicaConversao CriarNotaFiscalConsumidorEletronica(this Movimentacao movimentacao)
        {
            var documentoFiscalConsumidorConversao = new NotaFiscalConsumidorEletronicaConversao();

            documentoFiscalConsumidorConversao.SetarTroco(movimentacao.Troco);

            MovimentacaoBaseProjection.ProjetarMovimentacao(documentoFiscalConsumidorConversao, movimentacao);
            NotaFiscalProjection.ProjetarNotaFiscal(documentoFiscalConsumidorConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(documentoFiscalConsumidorConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(documentoFiscalConsumidorConversao, movimentacao);
            DocumentoFiscalEletronicoProjection.ProjetarDocumentoFiscalEletronico(documentoFiscalConsumidorConversao, movimentacao);

            SetarPagamentoNotaFiscalDeConsumidor(documentoFiscalConsumidorConversao, movimentacao.EspeciesPagamento);

            return documentoFiscalConsumidorConversao;
        }

        /// <summary>
        /// Walks the payments in their given order and calls AdicionarPagamento once per entry with
        /// the enum name from GetNameEnum and the payment value. An empty collection adds no
        /// payment. The Duplicata, Cheque and Boleto branches make the same call the default branch
        /// would.
        /// </summary>
        private static void SetarPagamentoNotaFiscalDeConsumidor(NotaFiscalConsumidorEletronicaConversao documentoFiscalConsumidorConversao, IEnumerable<EspeciePagamento> pagamentos)
        {
            foreach (var pagamento in pagamentos)
            {
                switch (pagamento.TipoEspeciePagamento)
                {
                    // Only credit cards get TEF details. For example, a 100.00 credit card payment
                    // becomes one payment of 100.00 carrying one TEF record whose Valor is also
                    // 100.00.
                    case TipoEspeciePagamento.CartaoCredito:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(TipoEspeciePagamento.CartaoCredito.GetNameEnum(), pagamento.Valor, CriarInformacoesTransacoesTef(pagamento));
                        break;
                    case TipoEspeciePagamento.Duplicata:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(TipoEspeciePagamento.Duplicata.GetNameEnum(), pagamento.Valor, Enumerable.Empty<object>());
                        break;
                    case TipoEspeciePagamento.Cheque:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(TipoEspeciePagamento.Cheque.GetNameEnum(), pagamento.Valor, Enumerable.Empty<object>());
                        break;
                    case TipoEspeciePagamento.Boleto:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(TipoEspeciePagamento.Boleto.GetNameEnum(), pagamento.Valor, Enumerable.Empty<object>());
                        break;

                    default:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(pagamento.TipoEspeciePagamento.GetNameEnum(), pagamento.Valor, Enumerable.Empty<object>());
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a one-element list: authorization code fixed at 0, network taken from the card's
        /// Bandeira, debit flag from the card data, and the whole payment value.
        /// EspeciePagamentoCartao is read without a check, so it must be set on every credit card
        /// payment.
        /// </summary>
        private static IEnumerable<dynamic> CriarInformacoesTransacoesTef(EspeciePagamento pagamento)
        {
            var informacoesTef = new List<dynamic>();

            dynamic padraoInformacoesTef = new ExpandoObject();
            padraoInformacoesTef.CodigoAutorizacaoTransacao = 0;
            padraoInformacoesTef.Rede = pagamento.EspeciePagamentoCartao.Bandeira;
            padraoInformacoesTef.Debito = pagamento.EspeciePagamentoCartao.Debito;
            padraoInformacoesTef.Valor = pagamento.Valor;

            informacoesTef.Add(padraoInformacoesTef);
            return informacoesTef;
        }
    }
}
