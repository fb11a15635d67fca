/*
 * Maps PagarReceber records to payment and receipt conversions, filling the main record and then
 * its history from the same source. A record whose mapping throws is logged and becomes null, and
 * the list method removes it, so the rest still converts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos;

namespace TalriBex.FrameworkRalnora.Projections.PagamentosRecebimentos
{
    public static class PagamentoRecebimentoProjection
    {
        public static IEnumerable<PagamentoRecebimentoConversao> ProjectListModelAsConversao(
            this IEnumerable<PagarReceber> pagamentosRecebimentos)
            => pagamentosRecebimentos.Select(pagamentoRecebimento => ProjectModelAsConversao(pagamentoRecebimento))
                .Where(p => p.IsNotNull())
                .ToList();

        private static PagamentoRecebimentoConversao ProjectModelAsConversao(PagarReceber pagarReceber)
        {
            try
            {
                var pagamentoRecebimentoConversao = new PagamentoRecebimentoConversao();

                // Emissao is passed for two consecutive date parameters, and the flag after Valor
                // is true only when IdMovimentacao is 0. The remaining zeros, empty strings, false
                // and TipoCalculoJuro.ValorFixo are fixed values, not read from the source.
                pagamentoRecebimentoConversao.SetarPagamentoRecebimento(pagarReceber.Id, true, pagarReceber.Descricao,
                    pagarReceber.Tipo.GetNameEnum(), pagarReceber.Emissao, pagarReceber.Emissao, pagarReceber.Numero,
                    pagarReceber.Ordem, pagarReceber.Vencimento, pagarReceber.Valor, pagarReceber.IdMovimentacao == 0, 0,
                    string.Empty, string.Empty, pagarReceber.CodigoPlanoConta, pagarReceber.CodigoCentroCusto, 0,
                    pagarReceber.IdPessoa, pagarReceber.IdMovimentacao, false, TipoCalculoJuro.ValorFixo, 0,
                    0, 0);

                // Runs after the main setter so the history goes onto an already filled
                // conversion; it reuses Valor, CodigoPlanoConta and CodigoCentroCusto from the
                // same record.
                pagamentoRecebimentoConversao.SetarHistoricoPagamentoRecebimento(pagarReceber.Situacao.GetNameEnum(),
                    pagarReceber.PagamentoRecebimento, pagarReceber.Valor, pagarReceber.ValorPagamentoRecebimento, 
                    string.Empty, pagarReceber.CodigoPlanoConta, pagarReceber.CodigoCentroCusto, 0);

                return pagamentoRecebimentoConversao;
            }
            catch (Exception e)
            {
                ErrorInfo.AdicionarLog(nameof(PagarReceber), e.Message, pagarReceber);
                return null;
            }
        }
    }
}
