/*
 * Builds a NotaFiscalConsumidorEletronicaConversao from a movement. It sets the change amount
 * first, then runs the shared movement, note, auxiliary document, fiscal document and electronic
 * fiscal document projections, then adds one payment per payment species. Every step writes onto
 * the same new object, which is returned.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Financeiros;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class NotaFiscalConsumidorEletronicaProjection
    {
        public static NotaFiscalConsumidorEletronicaConversao CriarNotaFiscalConsumidorEletronica(this Movimentacao movimentacao)
        {
            var documentoFiscalConsumidorConversao = new NotaFiscalConsumidorEletronicaConversao();
            documentoFiscalConsumidorConversao.SetarTroco(movimentacao.Troco);
            // ProjetarMovimentacao is the first projection to run and builds the items, totals and
            // customer history.
            documentoFiscalConsumidorConversao.ProjetarMovimentacao(movimentacao);
            documentoFiscalConsumidorConversao.ProjetarNotaFiscal(movimentacao);
            documentoFiscalConsumidorConversao.ProjetarDocumentoAuxiliar(movimentacao);
            documentoFiscalConsumidorConversao.ProjetarDocumentoFiscal(movimentacao);
            documentoFiscalConsumidorConversao.ProjetarDocumentoFiscal(movimentacao);
            documentoFiscalConsumidorConversao.ProjetarDocumentoFiscalEletronico(movimentacao);
            SetarPagamentoNotaFiscalDeConsumidor(documentoFiscalConsumidorConversao, movimentacao.EspeciesPagamento);
            return documentoFiscalConsumidorConversao;
        }

        /// <summary>
        /// Each EspeciePagamento adds a payment with its type's enum name, its value and an empty
        /// object sequence; an empty collection adds no payments.
        /// </summary>
        private static void SetarPagamentoNotaFiscalDeConsumidor(NotaFiscalConsumidorEletronicaConversao documentoFiscalConsumidorConversao, IEnumerable<EspeciePagamento> pagamentos)
        {
            foreach (var especiePagamento in pagamentos)
            {
                documentoFiscalConsumidorConversao.AdicionarPagamento(especiePagamento.TipoEspeciePagamento.GetNameEnum(), especiePagamento.Valor, Enumerable.Empty<object>());
            }
        }
    }
}
