/*
 * Turns stock-check domain objects into report DTOs for stock conferencing. The public collection
 * method returns an empty sequence for a null or empty input. Otherwise it maps each item through
 * the private single-item projection, which hands the nested parts (stock, inbound and outbound
 * movements, turnover) to their own projections.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class ConferenciaEstoqueProjection
    {
        public static IEnumerable<RelatorioConferenciaEstoqueDto> ProjectedAsCollectionDto(
            this IEnumerable<ConferenciaEstoque> conferenciasEstoque)
        {
            // The emptiness test runs on the list that ToListEmptyWhenNull returns, but the Select
            // below runs on the original sequence and is deferred. Each item is therefore
            // projected only when the caller enumerates the result, and again on every further
            // enumeration.
            if (conferenciasEstoque.ToListEmptyWhenNull().Any())
            {
                return conferenciasEstoque.Select(ProjectedAsDto);
            }

            return Enumerable.Empty<RelatorioConferenciaEstoqueDto>();
        }

        private static RelatorioConferenciaEstoqueDto ProjectedAsDto(
            this ConferenciaEstoque conferenciaEstoque)
        {
            // Text fields pass through ToStringEmptyWhenNull, so the report gets empty strings
            // instead of null. Rotatividade is built from QuantidadeMovimentada, not from a field
            // of the same name.
            return new RelatorioConferenciaEstoqueDto
            {
                Estoque = conferenciaEstoque.Estoque.ProjectedAsDto(),
                MovimentacoesEntrada = conferenciaEstoque.MovimentacoesEntrada.ProjectedAsCollectionDto(),
                MovimentacoesSaida = conferenciaEstoque.MovimentacoesSaida.ProjectedAsCollectionDto(),
                QuantidadeSaidaMovimentacao = conferenciaEstoque.QuantidadeSaidaMovimentacao,
                QuantidadeEntradaMovimentacao = conferenciaEstoque.QuantidadeEntradaMovimentacao,
                Rotatividade = conferenciaEstoque.QuantidadeMovimentada.ProjectedAsDto(),
                CodigoInterno = conferenciaEstoque.CodigoInterno.ToStringEmptyWhenNull(),
                Descricao = conferenciaEstoque.Descricao.ToStringEmptyWhenNull(),
                Tipo = conferenciaEstoque.TipoProduto,
                Saldo = conferenciaEstoque.Saldo,
                Quantidade = conferenciaEstoque.Quantidade,
                Valido = conferenciaEstoque.Valido
            };
        }
    }
}
