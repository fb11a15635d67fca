/*
 * Filters and converts payable and receivable entries into conversion objects that carry the entry
 * data, the late-fee settings and a history section. ObterListaPagamentosRecebimentosValidada
 * drops boleto-account entries whose person is not valid for boletos, looking up accounts and
 * persons in InformacaoPropriedade. ProjectListModelAsConversao converts each entry, and an entry
 * whose conversion throws is logged through ErrorInfo and left out instead of stopping the batch.
 * ValidarSituacao derives the situation name that is written into the history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Database.Models;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceG5.Objects.Boletos;
using TalriBex.ServiceG5.Objects.PagamentosERecebimentos;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.PagamentosRecebimentos
{
    public static class PagamentoRecebimentoProjection
    {
        // método de extensão

        public static IEnumerable<PagarReceber> ObterListaPagamentosRecebimentosValidada(this IEnumerable<PagarReceber> pagamentosRecebimentos)
        {
            // An entry is kept when the first account found for its ContaId is not a boleto
            // account (this includes no account found, since null is not true), when PessoaId is
            // 4, or when the first person found has PessoaParaBoletoValida set. A missing person
            // counts as invalid; for example, a boleto account with PessoaId 7 and no person
            // record drops the entry.
            return pagamentosRecebimentos
                .Where(pagamentoRecebimento => InformacaoPropriedade.Contas[pagamentoRecebimento.ContaId].FirstOrDefault()?.ContaBoleto != true
                                               || pagamentoRecebimento.PessoaId == 4
                                               || (InformacaoPropriedade.Pessoas[pagamentoRecebimento.PessoaId].FirstOrDefault()?.PessoaParaBoletoValida ?? false))
                .ToList();
        }

        /// <summary>
        /// The callee takes juro before multa, unlike this signature, so the lambda passes each
        /// value by name in the callee's order.
        /// </summary>
        public static IEnumerable<PagamentoRecebimentoConversao> ProjectListModelAsConversao(this IEnumerable<PagarReceber> pagamentosRecebimentos, 
                                                                                             int diasCarencia, 
                                                                                             decimal percentualMulta, 
                                                                                             decimal percentualJuro, 
                                                                                             TipoCalculoJuro tipoCalculoJuro)
        {
            // Entries whose conversion failed come back as null and are removed here, so the
            // result can be shorter than the input.
            return pagamentosRecebimentos
                .Select(pagamentoRecebimento => ProjectModelAsConversao(pagamentoRecebimento, diasCarencia, percentualJuro, percentualMulta, tipoCalculoJuro))
                .Where(p => p.IsNotNull())
                .ToList();
        }

        // métodos prívados

        private static PagamentoRecebimentoConversao ProjectModelAsConversao(PagarReceber pagarReceber, int diasCarencia, decimal percentualJuro, decimal percentualMulta, TipoCalculoJuro tipoCalculoJuro)
        {
            // The try covers both setter calls, so any exception raised while reading the entry,
            // such as EspeciePagamento being null when Descricao is read, is caught for that entry
            // alone.
            try
            {
                var pagamentoRecebimentoConversao = new PagamentoRecebimentoConversao();

                // Two flags are derived here: one is true when MovimentacaoId is 0, and another is
                // true when PessoaId is 4, the same special person id that the filter lets
                // through. A missing Boleto gives a null NossoNumero string.
                pagamentoRecebimentoConversao
                    .SetarPagamentoRecebimento(pagarReceber.Id,
                                               pagarReceber.Ativo,
                                               pagarReceber.Descricao,
                                               pagarReceber.Tipo.GetNameEnum(),
                                               pagarReceber.DataInclusao,
                                               pagarReceber.DataHora,
                                               pagarReceber.Numero.ToString(),
                                               pagarReceber.Ordem,
                                               pagarReceber.Vencimento,
                                               pagarReceber.Valor,
                                               pagarReceber.MovimentacaoId == 0,
                                               pagarReceber.ColaboradorId,
                                               pagarReceber.EspeciePagamento.Descricao,
                                               pagarReceber.Boleto?.NossoNumero.ToString(),
                                               pagarReceber.PlanoContaId,
                                               pagarReceber.CentroCustoId,
                                               pagarReceber.ContaId,
                                               pagarReceber.PessoaId,
                                               pagarReceber.MovimentacaoId,
                                               pagarReceber.PessoaId == 4,
                                               tipoCalculoJuro,
                                               percentualJuro,
                                               percentualMulta,
                                               diasCarencia);

                // Without a HistoricoPagarReceber, the history gets DateTime.MinValue and a value
                // of 0. The entry's own Valor is passed alongside the history value.
                pagamentoRecebimentoConversao.SetarHistoricoPagamentoRecebimento(ValidarSituacao(pagarReceber).GetNameEnum(),
                                               pagarReceber.HistoricoPagarReceber?.DataHora ?? DateTime.MinValue,
                                               pagarReceber.Valor,
                                               pagarReceber.HistoricoPagarReceber?.Valor ?? 0,
                                               pagarReceber.EspeciePagamento.Descricao,
                                               pagarReceber.PlanoContaId,
                                               pagarReceber.CentroCustoId,
                                               pagarReceber.ContaId);

                return pagamentoRecebimentoConversao;
            }
            catch (Exception e)
            {
                // The log records the entity name, the exception message and the failing entry,
                // and the null return tells the list projection to skip it.
                ErrorInfo.AdicionarLog(nameof(PagarReceber), e.Message, pagarReceber);
                return null;
            }
        }
        
        /// <summary>
        /// Estornado is checked first: a reversed entry is Estornado only when it is inactive, and
        /// otherwise it is Aberto whatever its history. A non-reversed entry is Liquidado when it
        /// has no history and Baixado when it does; for example, Estornado false with a null
        /// history gives Liquidado.
        /// </summary>
        private static SituacaoPagarReceber ValidarSituacao(PagarReceber pagarReceber)
        {
            if (pagarReceber.Estornado && !pagarReceber.Ativo)
            {
                return SituacaoPagarReceber.PagarReceberEstornado;
            }
            else if (pagarReceber.Estornado)
            {
                return SituacaoPagarReceber.PagarReceberAberto;
            }
            else if (pagarReceber.HistoricoPagarReceber == null)
            {
                return SituacaoPagarReceber.PagarReceberLiquidado;
            }
            else
            {
                return SituacaoPagarReceber.PagarReceberBaixado;
            }
        }
    }
}
