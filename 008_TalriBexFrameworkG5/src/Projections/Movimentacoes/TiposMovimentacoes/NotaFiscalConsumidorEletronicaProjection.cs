/*
 * Turns a Movimentacao into a NotaFiscalConsumidorEletronicaConversao. It records the change
 * (Troco) first, then runs the shared base projections in sequence, each filling its part of the
 * same conversion object. Last, it appends one payment entry per MovimentacaoEspeciePagamento.
 * Payment kinds are matched by their Descricao text: card and voucher payments carry transaction
 * details built as dynamic ExpandoObject records, and every other kind carries an empty list.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.ServiceG5.Objects.ContraVales;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalConsumidorEletronicaProjection
    {
        public static NotaFiscalConsumidorEletronicaConversao CriarNotaFiscalConsumidorEletronica(this Movimentacao movimentacao)
        {
            var notaFiscalConsumidorEletronicaConversao = new NotaFiscalConsumidorEletronicaConversao();
            // MovimentacaoTotalizacao is read directly, so it must be set on the movement or this
            // line throws before any projection runs.
            notaFiscalConsumidorEletronicaConversao.SetarTroco(movimentacao.MovimentacaoTotalizacao.Troco);

            MovimentacaoBaseProjection.ProjetarMovimentacao(notaFiscalConsumidorEletronicaConversao, movimentacao);
            NotaFiscalProjection.ProjetarNotaFiscal(notaFiscalConsumidorEletronicaConversao, movimentacao);
            DocumentoAuxiliarProjection.ProjetarDocumentoAuxiliar(notaFiscalConsumidorEletronicaConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(notaFiscalConsumidorEletronicaConversao, movimentacao);
            DocumentoFiscalProjection.ProjetarDocumentoFiscal(notaFiscalConsumidorEletronicaConversao, movimentacao);
            DocumentoFiscalEletronicoProjection.ProjetarDocumentoFiscalEletronico(notaFiscalConsumidorEletronicaConversao, movimentacao);
            // Payments are appended after all projections, one AdicionarPagamento call per entry,
            // in the order the enumerable yields them.
            SetarPagamentoNotaFiscalDeConsumidor(notaFiscalConsumidorEletronicaConversao, movimentacao.MovimentacoesEspeciesPagamento);

            return notaFiscalConsumidorEletronicaConversao;
        }

        /// <summary>
        /// Maps each payment's description to the key passed to AdicionarPagamento: "Cartão"
        /// becomes "Cartao", "Cartão POS" becomes "CartaoPOS" and "Convênio" becomes "Convenio",
        /// while any unmatched description is passed through unchanged. Matching is exact and case-
        /// and accent-sensitive, so "cartão" falls to the default branch. An empty sequence adds
        /// nothing.
        /// </summary>
        private static void SetarPagamentoNotaFiscalDeConsumidor(NotaFiscalConsumidorEletronicaConversao notaFiscalConsumidorEletronicaConversao, IEnumerable<MovimentacaoEspeciePagamento> pagamentos)
        {
            foreach (var pagamento in pagamentos)
            {
                switch (pagamento.EspeciePagamento.Descricao)
                {
                    case "Cartão":
                        notaFiscalConsumidorEletronicaConversao.AdicionarPagamento("Cartao", pagamento.Valor, CriarInformacoesTransacoesTef(pagamento));
                        break;

                    case "Vale":
                        // The amount passed is pagamento.Valor as given and is not recomputed from
                        // the individual voucher values.
                        notaFiscalConsumidorEletronicaConversao.AdicionarPagamento("Vale", pagamento.Valor, CriarInformacoesTransacoesVale(pagamento.ContraVales, pagamento.TipoFormaPagamento));
                        break;

                    case "Cartão POS":
                        notaFiscalConsumidorEletronicaConversao.AdicionarPagamento("CartaoPOS", pagamento.Valor, Enumerable.Empty<object>());
                        break;

                    case "Convênio":
                        notaFiscalConsumidorEletronicaConversao.AdicionarPagamento("Convenio", pagamento.Valor, Enumerable.Empty<object>());
                        break;

                    default:
                        notaFiscalConsumidorEletronicaConversao.AdicionarPagamento(pagamento.EspeciePagamento.Descricao, pagamento.Valor, Enumerable.Empty<object>());
                        break;
                }
            }
        }

        /// <summary>
        /// Always returns a one-element list describing the whole card payment. Debito is true only
        /// for TipoFormaPagamento.CartaoDebito, so any other form, such as credit, yields false.
        /// CodigoAutorizacaoTransacao and Rede are fixed here rather than taken from the payment.
        /// </summary>
        private static IEnumerable<object> CriarInformacoesTransacoesTef(MovimentacaoEspeciePagamento pagamento)
        {
            var informacoesTransacoesTef = new List<object>();

            dynamic informacaoTransacaoTef = new ExpandoObject();
            informacaoTransacaoTef.CodigoAutorizacaoTransacao = 0;
            informacaoTransacaoTef.Rede = string.Empty;
            informacaoTransacaoTef.Debito = pagamento.TipoFormaPagamento == TipoFormaPagamento.CartaoDebito;
            informacaoTransacaoTef.Valor = pagamento.Valor;

            informacoesTransacoesTef.Add(informacaoTransacaoTef);

            return informacoesTransacoesTef;
        }

        /// <summary>
        /// Builds one record per ContraVale, so an empty vales sequence gives an empty list. Every
        /// record shares the payment's form: Codigo is the enum's integer value and Descricao comes
        /// from GetDescriptionEnum. Valor and ValorPago are both set to that voucher's own value.
        /// </summary>
        private static IEnumerable<object> CriarInformacoesTransacoesVale(IEnumerable<ContraVale> vales, TipoFormaPagamento tipoFormaPagamento)
        {
            var informacoesTransacoesTef = new List<object>();

            foreach (var vale in vales)
            {
                dynamic informacaoTransacaoTef = new ExpandoObject();
                informacaoTransacaoTef.Codigo = (int)tipoFormaPagamento;
                informacaoTransacaoTef.Descricao = tipoFormaPagamento.GetDescriptionEnum();
                informacaoTransacaoTef.Valor = vale.Valor;
                informacaoTransacaoTef.ValorPago = vale.Valor;

                informacoesTransacoesTef.Add(informacaoTransacaoTef);
            }

            return informacoesTransacoesTef;
        }
    }
}
