/*
 * Converts a Movimentacao into a NotaFiscalConsumidorEletronicaConversao for a consumer electronic
 * invoice. CriarNotaFiscalConsumidorEletronica first sets the change amount, then runs the
 * projection steps. Finally it adds one payment entry per EspeciePagamento through the private
 * SetarPagamentoNotaFiscalDeConsumidor. Ted payments carry an extra list built by
 * CriarInformacoesTransacoesTef, and every other kind gets an empty list.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalConsumidorEletronicaProjection
    {
        public static NotaFiscalConsumidorEletronicaConversao CriarNotaFiscalConsumidorEletronica(
            this Movimentacao movimentacao)
        {
            var notaFiscalConsumidorEletronicaConversao = new NotaFiscalConsumidorEletronicaConversao();
            notaFiscalConsumidorEletronicaConversao.SetarTroco(movimentacao.Troco);
            notaFiscalConsumidorEletronicaConversao.ProjetarMovimentacao(movimentacao);
            notaFiscalConsumidorEletronicaConversao.ProjetarNotaFiscal(movimentacao);
            notaFiscalConsumidorEletronicaConversao.ProjetarDocumentoAuxiliar(movimentacao);
            notaFiscalConsumidorEletronicaConversao.ProjetarDocumentoFiscal(movimentacao);
            notaFiscalConsumidorEletronicaConversao.ProjetarDocumentoFiscal(movimentacao);
            notaFiscalConsumidorEletronicaConversao.ProjetarDocumentoFiscalEletronico(movimentacao);
            // Payments are added last, after every projection step has run.
            notaFiscalConsumidorEletronicaConversao.SetarPagamentoNotaFiscalDeConsumidor(movimentacao
                .EspeciesPagamento);
            return notaFiscalConsumidorEletronicaConversao;
        }

        /// <summary>
        /// Walks pagamentos in order and adds one payment per entry. Each payment uses the enum
        /// name of its TipoEspeciePagamento as the label and pagamento.Valor as the amount. An
        /// empty sequence adds no payments.
        /// </summary>
        private static void SetarPagamentoNotaFiscalDeConsumidor(
            this NotaFiscalConsumidorEletronicaConversao documentoFiscalConsumidorConversao,
            IEnumerable<EspeciePagamento> pagamentos)
        {
            foreach (var pagamento in pagamentos)
            {
                switch (pagamento.TipoEspeciePagamento)
                {
                    case TipoEspeciePagamento.Ted:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(
                            TipoEspeciePagamento.Ted.GetNameEnum(),
                            pagamento.Valor, CriarInformacoesTransacoesTef(pagamento));
                        break;

                    default:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(pagamento.TipoEspeciePagamento.GetNameEnum()
                            ,
                            pagamento.Valor, Enumerable.Empty<object>());
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a one-element list holding an ExpandoObject with Rede, Debito and Valor taken
        /// from the payment. Debito is true only when TipoFormaPagamento is CartaoDebito. For
        /// example, a 50.00 debit payment yields Debito = true and Valor = 50.00.
        /// </summary>
        private static IEnumerable<object> CriarInformacoesTransacoesTef(EspeciePagamento pagamento)
        {
            var retorno = new List<object>();
            dynamic objeto = new ExpandoObject();
            objeto.CodigoAutorizacaoTransacao = 0;
            objeto.Rede = pagamento.Rede;
            objeto.Debito = pagamento.TipoFormaPagamento == TipoFormaPagamento.CartaoDebito;
            objeto.Valor = pagamento.Valor;
            retorno.Add(objeto);
            return retorno;
        }
    }
}
