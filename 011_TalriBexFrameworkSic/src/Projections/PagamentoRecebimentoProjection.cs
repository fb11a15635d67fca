/*
 * Converts payable and receivable records into PagamentoRecebimentoConversao models for the JSON
 * output. The public method sends each record through ProjectModelAsConversao, which fills the
 * main data first and then the history. When a record's conversion throws, it is logged through
 * ErrorInfo and returned as null. Those nulls are filtered out before the list is materialized, so
 * one bad record does not stop the rest.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServicesSic.Objects.PagarReceber;
using System;
using System.Collections.Generic;
using System.Linq;


namespace TalriBex.FrameworkSic.Projections
{
    public static class PagamentoRecebimentoProjection
    {
        /// <summary>
        /// Retorna a lista de pagamentos recebimentos convertidas para o modelo JSON.
        /// </summary>
        /// <param name="pagamentosRecebimentos"></param>
        /// <returns></returns>
        public static IEnumerable<PagamentoRecebimentoConversao> ProjectListModelAsConversao(this IEnumerable<PagarReceber> pagamentosRecebimentos)
        {
            // ToList forces every conversion and every log call to happen here, exactly once,
            // instead of on later enumeration. The output can be shorter than the input when
            // records fail.
            return pagamentosRecebimentos.Select(pagamentoRecebimento => ProjectModelAsConversao(pagamentoRecebimento)).Where(p => p.IsNotNull()).ToList();
        }

        /// <summary>
        /// Retorna o pagamento/recebimento convertido para o modelo JSON.
        /// </summary>
        /// <param name="pagarReceber"></param>
        /// <returns></returns>
        private static PagamentoRecebimentoConversao ProjectModelAsConversao(PagarReceber pagarReceber)
        {
            try
            {
                // Both setters act on this same instance, so an exception in either one discards
                // the whole record.
                PagamentoRecebimentoConversao pagamentoRecebimentoConversao = new PagamentoRecebimentoConversao();
                // The direction is 'Receber' when Recebimento is true and 'Pagar' otherwise.
                // Emissao fills two consecutive date slots. The account id falls back to 0 when
                // Conta is null, so a record without an account still converts.
                pagamentoRecebimentoConversao.SetarPagamentoRecebimento(pagarReceber.Id,
                                                                        true,
                                                                        pagarReceber.Descricao,
                                                                        pagarReceber.Recebimento ? "Receber" : "Pagar",
                                                                        pagarReceber.Emissao,
                                                                        pagarReceber.Emissao,
                                                                        pagarReceber.Numero,
                                                                        pagarReceber.Ordem,
                                                                        pagarReceber.Vencimento,
                                                                        pagarReceber.Valor,
                                                                        false,
                                                                        0,
                                                                        string.Empty,
                                                                        string.Empty,
                                                                        pagarReceber.CodigoPlanoConta,
                                                                        0,
                                                                        pagarReceber.Conta?.Id ?? 0,
                                                                        pagarReceber.IdPessoa,
                                                                        0,
                                                                        false,
                                                                        TipoCalculoJuro.Composto,
                                                                        0,
                                                                        0,
                                                                        0);

                // The history status is 'Quitados' for settled records and 'Pendentes' otherwise.
                // It carries both the original Valor and ValorPagamentoRecebimento, plus the same
                // plan code and account id used in the main data.
                pagamentoRecebimentoConversao.SetarHistoricoPagamentoRecebimento(pagarReceber.Quitado ? "Quitados" : "Pendentes",
                                                                                 pagarReceber.PagamentoRecebimento,
                                                                                 pagarReceber.Valor,
                                                                                 pagarReceber.ValorPagamentoRecebimento,
                                                                                 string.Empty,
                                                                                 pagarReceber.CodigoPlanoConta,
                                                                                 0,
                                                                                 pagarReceber.Conta?.Id ?? 0);

                return pagamentoRecebimentoConversao;
            }
            catch (System.Exception ex)
            {
                // The record itself is passed to the log along with the type name and the message.
                // Null is then returned instead of rethrowing.
                ErrorInfo.AdicionarLog(nameof(PagarReceber), ex.Message, pagarReceber);
                return null;
            }
        }
    }
}
