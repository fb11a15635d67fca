/*
 * Converts kit items between the domain ItemKit and ItemKitDto in both directions. Projection to
 * DTO turns a null item into an ItemKitDtoNull and a null or empty sequence into an empty
 * List<ItemKitDtoNull>. Conversion back treats those null-object types as absent and yields null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Kits
{
    public static class ItemKitProjection
    {
        /// <summary>
        /// The nested product goes through the ProdutosServicos projection, and ProdutoReferencia
        /// becomes an empty string when it holds its default value.
        /// </summary>
        public static ItemKitDto ProjectedAsDto(this ItemKit itemKit) => !itemKit.IsNull() 
            ? new ItemKitDto
            {
                Quantidade = itemKit.Quantidade,
                ProdutoReferencia = itemKit.ProdutoReferencia.ToStringEmptyWhenDefault(),
                ProdutoEmpresa = itemKit.ProdutoServicoEmpresa.ProjectedAsDto(),
                PrecoVenda = itemKit.PrecoVenda
            }
            : (ItemKitDto) new ItemKitDtoNull();

        public static IEnumerable<ItemKitDto> ProjectedAsCollectionDto(this IEnumerable<ItemKit> itensKit)
        {
            var listItens = itensKit.ToListEmptyWhenNull();
            return listItens.Any() 
                ? listItens.Select(ProjectedAsDto)
                : (IEnumerable<ItemKitDto>) new List<ItemKitDtoNull>();
        }

        /// <summary>
        /// Only quantity, product reference and sale price are carried back; the nested product DTO
        /// is not read.
        /// </summary>
        public static ItemKit Morfar(this ItemKitDto itemKitDto)
        {
            return itemKitDto.Is<ItemKitDtoNull>() 
                ? null 
                : ItemKit.Fabrica.Init()
                    .SetarQuantidade(itemKitDto.Quantidade)
                    .SetarProdutoReferencia(itemKitDto.ProdutoReferencia)
                    .SetarPrecoVenda(itemKitDto.PrecoVenda)
                    .Criar();
        }

        public static IEnumerable<ItemKit> MorfarCollection(this IEnumerable<ItemKitDto> itensKit)
        {
            var listItens = itensKit.ToListEmptyWhenNull();
            // Returns null rather than an empty sequence when the input is null or empty; Select
            // is deferred, so each item is converted only when the result is enumerated.
            return listItens.Any() && !listItens.Is<IEnumerable<ItemKitDtoNull>>() ? listItens.Select(x => x.Morfar()) : null;
        }
    }
}
