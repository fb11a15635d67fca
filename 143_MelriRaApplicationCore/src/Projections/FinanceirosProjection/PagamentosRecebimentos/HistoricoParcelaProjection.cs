/*
 * Turns installment history entities into HistoricoParcelaDto objects, one per entity. Text fields
 * go through ToStringEmptyWhenNull, and dates and amounts are copied as they are. The public
 * collection method returns an empty sequence when there is nothing to map. Otherwise it maps each
 * element through the private single-item projection.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos
{
    public static class HistoricoParcelaProjection
    {
        public static IEnumerable<HistoricoParcelaDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoParcela> parcelas)
        {
            var historicoParcelasMf = parcelas.ToListEmptyWhenNull();
            // The emptiness test uses the materialized list, but Select runs over the original
            // parcelas argument. Select is lazy, so ProjectedAsDto runs for each element only when
            // the caller enumerates the result, and again on every enumeration.
            return !historicoParcelasMf.Any()
                ? Enumerable.Empty<HistoricoParcelaDto>()
                : parcelas.Select(ProjectedAsDto);
        }

        static HistoricoParcelaDto ProjectedAsDto(this HistoricoParcela historicoParcela)
        {
            var historicoParcelaDto = new HistoricoParcelaDto
            {
                Id = historicoParcela.Id.ToString(),
                Situacao = historicoParcela.Situacao.ToStringEmptyWhenNull(),
                DataEmissao = historicoParcela.DataEmissao,
                DataVencimento = historicoParcela.DataVencimento,
                DataQuitacao = historicoParcela.DataQuitacao,
                Descricao = historicoParcela.Descricao.ToStringEmptyWhenNull(),
                Documento = historicoParcela.Documento.ToStringEmptyWhenNull(),
                Ordem = historicoParcela.Ordem,
                Valor = historicoParcela.Valor,
                ValorTotal = historicoParcela.ValorTotal,
                ValorQuitado = historicoParcela.ValorQuitado,
                PessoaNome = historicoParcela.PessoaNome.ToStringEmptyWhenNull(),
                PessoaDocumento = historicoParcela.PessoaDocumento.ToStringEmptyWhenNull(),
                MovimentacaoReferencia = historicoParcela.MovimentacaoReferencia.ToStringEmptyWhenNull()
            };
            return historicoParcelaDto;
        }
    }
}
