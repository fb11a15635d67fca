/*
 * Maps stock movement history records into display DTOs, either one record or a whole sequence.
 * Numbers, dates and amounts are copied unchanged, while text fields such as person name, movement
 * type and status become empty strings when null.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class HistoricoEstoqueMovimentacaoProjection
    {
        public static HistoricoEstoqueMovimentacaoDto ProjectedAsDto(this HistoricoEstoqueMovimentacao historicoEstoqueMovimentacao)
        {
            return new HistoricoEstoqueMovimentacaoDto
            {
                TipoMovimentacao = historicoEstoqueMovimentacao.TipoMovimentacaoDescricao,
                Numero = historicoEstoqueMovimentacao.Numero,
                Emissao = historicoEstoqueMovimentacao.DataEmissao,
                NomePessoa = historicoEstoqueMovimentacao.NomePessoa.ToStringEmptyWhenNull(),
                Quantidade = historicoEstoqueMovimentacao.Quantidade,
                Preco = historicoEstoqueMovimentacao.Preco,
                Total = historicoEstoqueMovimentacao.Total,
                TipoMovimentoEstoque = historicoEstoqueMovimentacao.TipoMovimento.ToStringEmptyWhenNull(),
                Situacao = historicoEstoqueMovimentacao.Situacao.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<HistoricoEstoqueMovimentacaoDto> ProjectedAsCollectionDto(
            this IEnumerable<HistoricoEstoqueMovimentacao> historicoEstoqueMovimentacoes)
        {
            // Null or empty input gives an empty sequence, never null. Non-empty input is mapped
            // lazily, each time the result is enumerated.
            if (historicoEstoqueMovimentacoes.ToListEmptyWhenNull().Any() == false)
                return Enumerable.Empty<HistoricoEstoqueMovimentacaoDto>();

            return historicoEstoqueMovimentacoes.Select(ProjectedAsDto);

        }
    }
}
