/*
 * Maps single returned DAV items between ItemDevolvidoDav and ItemDevolucaoDavDto, and also
 * provides a collection variant for each direction. Going out, a null item becomes an
 * ItemDevolucaoDavDtoNull, and the reference and description strings pass through
 * ToStringEmptyWhenNull. Coming back, that Null DTO becomes null, and any other DTO is rebuilt
 * field by field with ItemDavDevolvidoFactory.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes
{
    public static class ItemDavDevolvidoProjection
    {
        public static ItemDevolucaoDavDto ProjectedAsDto(this ItemDevolvidoDav ajuste)
        {
            if (!ajuste.IsNull())
                return new ItemDevolucaoDavDto
                {
                    MovimentacaoReferencia = ajuste.MovimentacaoReferencia.ToStringEmptyWhenNull(),
                    ProdutoServicoEmpresaReferencia = ajuste.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenNull(),
                    ProdutoServicoDescricao = ajuste.ProdutoServicoDescricao.ToStringEmptyWhenNull(),
                    QuantidadeDevolvida = ajuste.QuantidadeDevolvida
                };

            return new ItemDevolucaoDavDtoNull();
        }

        public static IEnumerable<ItemDevolucaoDavDto> ProjectedAsCollectionDto(this IEnumerable<ItemDevolvidoDav> itens)
        {
            var resultado = itens
                .ToListEmptyWhenNull();

            // An empty input yields an empty sequence typed with the Null DTO, and nothing is
            // projected.
            if (!resultado.Any())
                return Enumerable.Empty<ItemDevolucaoDavDtoNull>();

            return resultado.Select(ProjectedAsDto);
        }

        public static IEnumerable<ItemDevolvidoDav> MorfarCollection(this IEnumerable<ItemDevolucaoDavDto> itensDto)
        {
            var resultado = itensDto.ToListEmptyWhenNull();

            if (resultado.IsNull())
                return null;

            // Each element goes through Morfar lazily, so Null DTOs appear as null entries in the
            // result.
            return resultado.Select(Morfar);
        }

        public static ItemDevolvidoDav Morfar(this ItemDevolucaoDavDto item)
        {
            if (item.Is<ItemDevolucaoDavDtoNull>())
                return null;

            // QuantidadeDevolvida passes through unchanged, and the three string fields reach the
            // factory exactly as stored in the DTO.
            return FluentFactory<ItemDavDevolvidoFactory>.Init()
                    .SetarMovimentacaoReferencia(item.MovimentacaoReferencia)
                    .SetarProdutoServicoEmpresaReferencia(item.ProdutoServicoEmpresaReferencia)
                    .SetarProdutoServicoDescricao(item.ProdutoServicoDescricao)
                    .SetarQuantidadeDevolvida(item.QuantidadeDevolvida)
                    .Criar();
        }
    }
}
