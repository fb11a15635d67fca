/*
 * Projects EstoqueFisicoQuantidade entities into DTOs, either one at a time or as a sequence;
 * there is no reverse mapping. Each DTO combines the projected Estoque, the stock and product
 * references, the physical stock's description and the report text. It then passes through the
 * shared EntityProjection step, and a null entity maps to an EstoqueFisicoQuantidadeDtoNull.
 */
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Application.Core.Projections.IndustriasProjection.EstoquesFisico;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.EstoquesFisico
{
    public static class EstoqueFisicoQuantidadeProjection
    {
        public static EstoqueFisicoQuantidadeDto ProjectedAsDto(this EstoqueFisicoQuantidade estoqueFisicoQuantidade)
        {
            // A null entity yields the EstoqueFisicoQuantidadeDtoNull object instead of null.
            if (estoqueFisicoQuantidade.IsNull())
                return new EstoqueFisicoQuantidadeDtoNull();

            var dto = new EstoqueFisicoQuantidadeDto
            {
                Estoque = estoqueFisicoQuantidade.Estoque.ProjectedAsDto(),
                EstoqueFisicoReferencia = estoqueFisicoQuantidade.EstoqueFisicoReferencia.ToStringEmptyWhenDefault(),
                EstoqueFisicoDescricao = estoqueFisicoQuantidade.EstoqueFisico?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                ProdutoReferencia = estoqueFisicoQuantidade.ProdutoReferencia.ToStringEmptyWhenDefault(),
                ToTextRelatorio = estoqueFisicoQuantidade.ToTextRelatorio.ToStringEmptyWhenNull()
            };

            // The cast requires the shared EntityProjection step to return an
            // EstoqueFisicoQuantidadeDto.
            return (EstoqueFisicoQuantidadeDto)EntityProjection.ProjectedAsDto(dto, estoqueFisicoQuantidade);
        }

        public static IEnumerable<EstoqueFisicoQuantidadeDto> ProjectedAsCollectionDto(this IEnumerable<EstoqueFisicoQuantidade> estoquesFisicosQuantidade)
        {
            // The emptiness test runs on the list helper's result. Select then projects the
            // sequence as given, lazily, when the caller enumerates it.
            if (!estoquesFisicosQuantidade.ToListEmptyWhenNull().Any())
                return Enumerable.Empty<EstoqueFisicoQuantidadeDto>();

            return estoquesFisicosQuantidade.Select(ProjectedAsDto);
        }
    }
}
