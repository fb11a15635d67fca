/*
 * Converts payable/receivable records into PagamentoRecebimentoConversao objects, using one
 * interest rate and interest type for the whole batch. Each record is converted separately inside
 * a try block. A record that throws is logged through ErrorInfo and becomes null. The list method
 * then filters out those nulls, so one bad record drops out without stopping the batch.
 */
using System;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkAdmG4.Projections.PagamentosRecebimentos
{
    public static class PagamentoRecebimentoProjection
    {
        public static IEnumerable<PagamentoRecebimentoConversao> ProjectListModelAsConversao(
            this IEnumerable<PagarReceber> pagamentosRecebimentos, decimal percentualJuro, bool juroSimples)
            =>
                pagamentosRecebimentos
                    .Select(pagamentoRecebimento =>
                        ProjectModelAsConversao(pagamentoRecebimento, percentualJuro, juroSimples))
                    .Where(p => p.IsNotNull())
                    .ToList();

        private static PagamentoRecebimentoConversao ProjectModelAsConversao(PagarReceber pagarReceber,
            decimal percentualJuro, bool juroSimples)
        {
            try
            {
                var pagamentoRecebimentoConversao = new PagamentoRecebimentoConversao();
                // Emissao is passed twice, in both date positions. The eleventh argument is true
                // only when CodigoMovimentacao is 0. juroSimples chooses TipoCalculoJuro.Simples
                // or Composto. Several positions get fixed values: an empty string, 0, false,
                // decimal.Zero and a final 0.
                pagamentoRecebimentoConversao.SetarPagamentoRecebimento(pagarReceber.Codigo, true, pagarReceber.Descricao,
                    pagarReceber.Tipo.GetNameEnum(), pagarReceber.Emissao,
                    pagarReceber.Emissao, pagarReceber.Numero, pagarReceber.Ordem, pagarReceber.Vencimento,
                    pagarReceber.Valor,
                    pagarReceber.CodigoMovimentacao == 0, pagarReceber.CodigoVendedor, pagarReceber.Especie,
                    string.Empty, pagarReceber.CodigoPlanoConta,
                    pagarReceber.CodigoCentroCusto, 0, pagarReceber.CodigoPessoa, pagarReceber.CodigoMovimentacao,
                    false, juroSimples ? TipoCalculoJuro.Simples : TipoCalculoJuro.Composto, percentualJuro,
                    decimal.Zero, 0);
                // The history entry is built from the same record after the main data has been
                // set. It combines Situacao, the payment date, the original value and the paid
                // value.
                pagamentoRecebimentoConversao.SetarHistoricoPagamentoRecebimento(pagarReceber.Situacao.GetNameEnum(),
                    pagarReceber.PagamentoRecebimento, pagarReceber.Valor, pagarReceber.ValorPagamentoRecebimento,
                    pagarReceber.Especie, pagarReceber.CodigoPlanoConta, pagarReceber.CodigoCentroCusto, 0);

                return pagamentoRecebimentoConversao;
            }
            catch (Exception exception)
            {
                // The record is logged under the PagarReceber type name with the exception
                // message. The caller then gets null instead of an exception.
                ErrorInfo.AdicionarLog(nameof(PagarReceber), exception.Message, pagarReceber);
                return null;
            }
        }
    }
}
